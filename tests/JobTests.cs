using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, run through the example's levels and the engine's frames.
/// </summary>
public class JobTests
{
	static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
	static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
	static string Shown(string prefix) => string.Join(",", Engine.Objects.Where(o => o.name.StartsWith(prefix) && o.activeInHierarchy).Select(o => o.name));

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(Program.FrameLength);
		}
	}

	[Fact]
	public void SelectShowsOneItemAndWrapsAtBothEnds()
	{
		Program.Open("Game");
		Frames(1);
		Assert.Equal("ItemCar", Shown("Item"));
		Obj("Select").SendMessage("SwitchLeft");
		Assert.Equal("ItemTruck", Shown("Item"));
		Obj("Select").SendMessage("SwitchRight");
		Obj("Select").SendMessage("SwitchRight");
		Assert.Equal("ItemMoto", Shown("Item"));
		Obj("Select").SendMessage("Load");
		Assert.True(Obj("Moto").activeInHierarchy);
		Assert.False(Obj("SelectScreen").activeSelf);
		Obj("Select").SendMessage("Close");
		Assert.True(Obj("SelectScreen").activeSelf);
		Assert.False(Obj("Scene3D").activeSelf);
	}
}
