using Xunit;
namespace ObvoRa.Tests { public class SmokeTests { [Fact] public void Runs() { Assert.True(true); } } }
