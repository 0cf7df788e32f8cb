/*
 * Chooses which of two report sources to use. The constructor takes EewInfo's Version as the
 * starting State and reads both reports with volatile reads. The Prefer methods then set State to
 * 1 for primary or 2 for secondary, but only while State is still 0.
 */
using Force.DeepCloner;

namespace Alerts
{
public class SourceSelector
{
	public EarthquakeReport PrimaryReport = null;
	public EarthquakeReport2 SecondaryReport = null;
	public int State = 0;

	public SourceSelector(EewInfo info)
	{
		this.State = info.Version;

		this.PrimaryReport = System.Threading.Volatile.Read <EarthquakeReport>(ref info.PrimaryReport);
		this.SecondaryReport = System.Threading.Volatile.Read <EarthquakeReport2>(ref info.SecondaryReport);
	}

	public void SetState(int state)
	{
		this.State = state;
		return;
	}

	/// <summary>
	/// Falls back to the other report when the preferred one is null; if both are null, State stays
	/// 0.
	/// </summary>
	public void PreferSecondary()
	{
		if (this.State == 0)
		{
			if (this.SecondaryReport != null)
			{
				this.State = 2;
			}
			else if (this.PrimaryReport != null)
			{
				this.State = 1;
			}
		}
		return;
	}

	public void PreferPrimary()
	{
		if (this.State == 0)
		{
			if (this.PrimaryReport != null)
			{
				this.State = 1;
			}
			else if (this.SecondaryReport != null)
			{
				this.State = 2;
			}
		}
		return;
	}

	public SourceSelector DeepCopy()
	{
		return this.DeepClone();
	}
}

}
