using Xunit;
public class Probe { [Fact] public void Runs() { Assert.True(System.Type.GetType("Mono.Runtime") != null); } }
