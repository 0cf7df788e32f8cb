/*
 * Named values for the alarm's configuration: color schemes, fade lengths, alarm states and
 * update-check frequency. The Maximum and Minimum enums pair by member name to give the bounds of
 * each numeric setting.
 */
namespace Alarm.Core
{	
	public enum ColorSchemes
	{
		/// <summary>
		/// Default is 0 and later members count up from it, so reordering renumbers them.
		/// </summary>
		Default = 0,
		Classic,
		Custom,
        BlueBlast,
        CrimsonClock,
        DarkNight,
        ElectricLemonade,
        AlmaMater,
        ScarletAndGrey,
        Organic,
        PurpleHaze,
        Russell,
        Tropical,
        MastersDegree
	}
	
	public enum Fade
	{
		/// <summary>
		/// These members take the implicit values 0 through 6 in declaration order.
		/// </summary>
		FiveSeconds,
		TenSeconds,
		FifteenSeconds,
		TwentySeconds,
		ThirtySeconds,
		FortyFiveSeconds,
		OneMinute
	}
	
	public enum Maximum
	{
		/// <summary>
		/// Cast to int to read a bound; for example, BeepsPerMinute runs from 60 to 300.
		/// </summary>
		BeepsPerMinute = 300,
		FadeMusicTime = 6,
		MaxAutoSnoozes = 9,
		SnoozeTime = 60,
		UpdateOccurrence = 3,
		WindowOpacity = 100
	}
	
	public enum Minimum
	{		
		BeepsPerMinute = 60,
		FadeMusicTime = 0,
		MaxAutoSnoozes = 1,
		SnoozeTime = 2,
		UpdateOccurrence = 0,
		WindowOpacity = 10
	}
	
	public enum State
	{
		NotSet,
		Set,
		GoingOff,
		Silenced
	}
	
	public enum UpdateCheckFrequency
	{
		EachStartup = 0,
		OnceADay,
		OnceAWeek,
		OnceAMonth
	}
}
