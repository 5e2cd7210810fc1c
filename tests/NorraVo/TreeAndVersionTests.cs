/*
 * Tests the check column (column 2) of ListItem, where a firmware node and its module children
 * check and uncheck each other. Also calls FormMain's private HardwareVersionIsCompatible through
 * reflection.
 */
using System.Reflection;
using System.Runtime.Serialization;
using global::NorraVo;
using Xunit;

namespace MELDEVO.Tests.NorraVo
{
	public class TreeAndVersionTests
	{
		[Fact]
		public void TheFirmwareBoxCyclesItsModulesAndFollowsThem()
		{
			var firmwareNode = new ListItem("3.4_2.6.2013", false);
			var first = new ListItem("Module1", "02:00:00:00:01:01");
			var second = new ListItem("Module2", "02:00:00:00:01:02");
			firmwareNode.Nodes.Add(first);
			firmwareNode.Nodes.Add(second);

			// The tree passes the next state of the cycle true -> intermediate -> false -> true.
			firmwareNode.SetColValue(2, "intermediate");
			// Passing "intermediate" to the parent unchecks the parent and both children.
			Assert.Equal(new[] { "false", "false", "false" }, new[] { firmwareNode.GetColValue(2), first.GetColValue(2), second.GetColValue(2) });
			firmwareNode.SetColValue(2, "true");
			Assert.Equal(new[] { "true", "true", "true" }, new[] { firmwareNode.GetColValue(2), first.GetColValue(2), second.GetColValue(2) });

			// Unchecking one of two checked children turns the parent to "intermediate".
			second.SetColValue(2, "false");
			Assert.Equal("intermediate", firmwareNode.GetColValue(2));
			Assert.False(second.Checked);
		}

		[Fact]
		public void OnlyHardwareVersionsStartingWithThreeCanBeUpgraded()
		{
			// GetUninitializedObject skips FormMain's constructor, so no window is built. The test
			// relies on the method needing no state from that constructor.
			object form = FormatterServices.GetUninitializedObject(typeof(FormMain));
			MethodInfo isCompatible = typeof(FormMain).GetMethod("HardwareVersionIsCompatible", BindingFlags.Instance | BindingFlags.NonPublic);

			Assert.True((bool)isCompatible.Invoke(form, new object[] { "3.4_2.6.2013" }));
			Assert.False((bool)isCompatible.Invoke(form, new object[] { "2.6_1.1.2010" }));
			// An empty version string counts as incompatible.
			Assert.False((bool)isCompatible.Invoke(form, new object[] { "" }));
		}
	}
}
