/*
 * Sets up a truck, conveyor, cargo boxes and level cameras by hand, then steps frames and sends
 * Unity collision and trigger messages through SendMessage. The tests cover loading, dumping,
 * fragile cargo and other farm props. Conveyor.Reset is static and is expected to put the cargo
 * back in place. Level-result text is checked through the frame counts given to EndsAfter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TruckTests : Scene
{
	Conveyor conveyor;
	Transform truck, truckBody;

	/// <summary>
	/// The Rigidbody lets tests read and set velocity through the collider each message carries.
	/// </summary>
	static Collider Body(string name)
	{
		GameObject body = new GameObject(name);
		body.AddComponent<Rigidbody>();
		return body.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Both cameras are needed because the conveyor test checks which one is enabled.
	/// </summary>
	static LevelCore Level()
	{
		LevelCore core = new GameObject("Level").AddComponent<LevelCore>();
		core.conveyorCamera = new GameObject("ConveyorCamera").AddComponent<Camera>();
		core.truckCamera = new GameObject("TruckCamera").AddComponent<Camera>();
		return core;
	}

	static FarmBox[] Cargo() { return Object.FindObjectsOfType<FarmBox>(); }

	// A truck parked with its markers on the conveyor's pads, a conveyor turned to face +x.
	void Build(bool startsActive)
	{
		Level();
		truck = Body("Truck").transform;
		truck.gameObject.AddComponent<Car>();
		truck.position = new Vector3(20, 0, 0);
		truckBody = new GameObject("Truck").transform;
		truckBody.parent = truck;
		truckBody.position = new Vector3(20, 1, 0);
		// The 30° yaw on the body is what the cargo offsets in AssertCargoOnTheTruck are rotated
		// by.
		truckBody.localEulerAngles = new Vector3(0, 30, 0);
		new GameObject("truck_top").transform.parent = truckBody;
		GameObject root = new GameObject("Farm");
		root.transform.position = new Vector3(0, 0, 10);
		conveyor = new GameObject("Conveyor").AddComponent<Conveyor>();
		conveyor.gameObject.AddComponent<HUD_Dump>().dumpTexture = new Texture2D(600, 150) { name = "dump" };
		conveyor.transform.parent = root.transform;
		// The 90° yaw is what turns the belt's push to +x in the later velocity checks.
		root.transform.localEulerAngles = new Vector3(0, 90, 0);
		conveyor.truck = truck.GetComponent<Car>();
		conveyor.isActive = startsActive;
		conveyor.cargoPrefab = Body("Box").gameObject;
		conveyor.frontCheckPoint = new GameObject("FrontPad");
		conveyor.frontCheckPoint.transform.position = new Vector3(20, 0, 2.5f);
		conveyor.backCheckPoint = new GameObject("BackPad");
		conveyor.backCheckPoint.transform.position = new Vector3(20, 0, -2);
		conveyor.truckFrontCheckPoint = new GameObject("FrontMarker");
		conveyor.truckFrontCheckPoint.transform.parent = truck;
		// The front marker sits 0.5 short of its pad and the back one lies exactly on it. Moving
		// the truck 1 along x takes both off.
		conveyor.truckFrontCheckPoint.transform.position = new Vector3(20, 0, 2);
		conveyor.truckBackCheckPoint = new GameObject("BackMarker");
		conveyor.truckBackCheckPoint.transform.parent = truck;
		conveyor.truckBackCheckPoint.transform.position = new Vector3(20, 0, -2);
		// The loading test expects this motion stopped once the conveyor runs.
		truck.rigidbody.velocity = new Vector3(0, 0, 1);
	}

	void AssertCargoOnTheTruck()
	{
		// Offsets in the body's frame; the world position is body position plus body rotation
		// times offset, so the cargo follows the 30° yaw.
		Vector3[] poses = { new Vector3(-0.283478f, 0.4395876f, -0.01264419f), new Vector3(0.2126064f, 0.3193999f, -0.02504677f), new Vector3(0.08277943f, 0.42336673f, -0.4989455f) };
		for (int i = 0; i < 3; i++) Near(truckBody.position + truckBody.rotation * poses[i], Cargo()[i].transform.position);
		Assert.All(Cargo(), c => Assert.Equal(Vector3.zero, c.rigidbody.velocity));
	}

	[Fact]
	public void ConveyorLoadsOnceTheTruckStaysOnItsPads()
	{
		Build(false);
		PlayerLoop.Frame(10);
		// With the conveyor at (0,0,10), the three boxes stand 2 apart along -z at height 3.25 and
		// are renamed "Cargo".
		Assert.Equal(new[] { new Vector3(0, 3.25f, 10), new Vector3(0, 3.25f, 8), new Vector3(0, 3.25f, 6) }, Cargo().Select(c => c.transform.position));
		Assert.All(Cargo(), c => Assert.Equal("Cargo", c.name));
		Assert.DoesNotContain("dump", Drawn());
		truck.position = new Vector3(21, 0, 0);
		PlayerLoop.Frame();
		truck.position = new Vector3(20, 0, 0);
		// One frame off the pads restarts the wait. After 19 frames back on, the conveyor is still
		// idle, and the next frame starts it.
		PlayerLoop.Frame(19);
		Assert.False(conveyor.isActive);
		Conveyor.Reset();
		Assert.Equal(10, Cargo()[0].transform.position.z);

		PlayerLoop.Frame();
		Assert.True(conveyor.isActive);
		// Running turns the truck kinematic and stopped, and switches to the conveyor camera.
		Assert.All(Cargo(), c => Near(new Vector3(4, 0, 0), c.rigidbody.velocity));
		Assert.True(truck.rigidbody.isKinematic);
		Assert.Equal(Vector3.zero, truck.rigidbody.velocity);
		LevelCore level = Object.FindObjectOfType<LevelCore>();
		Assert.True(level.conveyorCamera.enabled && !level.truckCamera.enabled);
		// The belt pushes an object named "Cargo", even one that is no FarmBox, and leaves the
		// rock still.
		Collider stray = Body("Cargo"), rock = Body("Rock");
		conveyor.gameObject.SendMessage("OnCollisionStay", new Collision(stray.gameObject));
		conveyor.gameObject.SendMessage("OnCollisionStay", new Collision(rock.gameObject));
		Near(new Vector3(4, 0, 0), stray.rigidbody.velocity);
		Assert.Equal(Vector3.zero, rock.rigidbody.velocity);

		ConveyorCheckpoint checkpoint = new GameObject("Checkpoint").AddComponent<ConveyorCheckpoint>();
		checkpoint.conveyor = conveyor;
		// The rock is ignored and two boxes are not enough; the third box shows the dump texture
		// and gives the truck back.
		foreach (Collider c in new[] { Cargo()[0].GetComponent<Collider>(), rock, Cargo()[1].GetComponent<Collider>() }) checkpoint.gameObject.SendMessage("OnTriggerEnter", c);
		PlayerLoop.Frame();
		Assert.True(truck.rigidbody.isKinematic);
		Assert.DoesNotContain("dump", Drawn());
		checkpoint.gameObject.SendMessage("OnTriggerEnter", Cargo()[2].GetComponent<Collider>());
		PlayerLoop.Frame();
		Assert.Contains("dump", Drawn());
		Assert.False(truck.rigidbody.isKinematic);
		Assert.True(level.truckCamera.enabled && !level.conveyorCamera.enabled);

		Conveyor.Reset();
		AssertCargoOnTheTruck();
	}

	[Fact]
	public void AConveyorThatStartsActivePutsTheCargoOnTheTruck()
	{
		// Starting active skips the wait: one frame puts the cargo on the truck.
		Build(true);
		PlayerLoop.Frame();
		AssertCargoOnTheTruck();
	}

	[Fact]
	public void DumpSpotCompletesTheLevelAfterTheThirdCargo()
	{
		Level();
		DumpSpot dump = new GameObject("DumpSpot").AddComponent<DumpSpot>();
		Collider[] cargo = Enumerable.Range(0, 3).Select(i => Body("Cargo")).ToArray();
		foreach (Collider c in cargo) c.gameObject.AddComponent<FarmBox>();
		PlayerLoop.Frame();
		// The rock among the entries is ignored; the three boxes should complete the level.
		foreach (Collider c in new[] { cargo[0], Body("Rock"), cargo[1], cargo[2] }) dump.gameObject.SendMessage("OnTriggerEnter", c);
		cargo[0].gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rock")));
		// A rock hitting dumped cargo does not stop the level completing between frames 74 and 76.
		EndsAfter(74, 2, "Level complete");
	}

	[Fact]
	public void FragileCargoFailsTheLevelASecondAfterAnUnsafeTouch()
	{
		Level();
		FarmBox cargo = Body("Box").gameObject.AddComponent<FarmBox>();
		cargo.explodePrefab = new GameObject("Explosion");
		PlayerLoop.Frame();
		Assert.Equal("Cargo", cargo.name);
		cargo.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("truck_top")));
		// After Deactive, a rock touch brings no explosion and no failure within the next 60
		// frames.
		cargo.Deactive();
		cargo.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rock")));
		cargo.rigidbody.velocity = new Vector3(0, 0, 3);
		cargo.rigidbody.angularVelocity = new Vector3(1, 0, 0);
		// Pause makes the box kinematic; Resume is expected to restore the exact linear and
		// angular velocity set before.
		cargo.Pause();
		Assert.True(cargo.rigidbody.isKinematic);
		cargo.Resume();
		Assert.False(cargo.rigidbody.isKinematic);
		Assert.Equal(new Vector3(0, 0, 3), cargo.rigidbody.velocity);
		Assert.Equal(new Vector3(1, 0, 0), cargo.rigidbody.angularVelocity);
		PlayerLoop.Frame(60);
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		Assert.DoesNotContain("Level failed", Drawn());

		cargo.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rock")));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// A rock touch now spawns the explosion, and failure shows 49 to 51 frames later.
		EndsAfter(49, 2, "Level failed");
	}

	[Fact]
	public void FarmCartDropsItsBarrelsWhenTheCarHitsIt()
	{
		Level();
		FarmCargo cart = new GameObject("Cart").AddComponent<FarmCargo>();
		cart.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Collider[] barrels = { Body("barrel"), new GameObject("barrel").AddComponent<CapsuleCollider>() };
		barrels[1].gameObject.AddComponent<Rigidbody>();
		foreach (Collider b in barrels)
		{
			b.isTrigger = true;
			b.rigidbody.isKinematic = true;
			b.rigidbody.useGravity = false;
		}
		cart.barrel1 = barrels[0].gameObject;
		cart.barrel4 = barrels[1].gameObject;
		PlayerLoop.Frame();
		// A rock entering changes nothing over 60 frames: barrels stay kinematic triggers.
		cart.gameObject.SendMessage("OnTriggerEnter", Body("Rock"));
		PlayerLoop.Frame(60);
		Assert.NotNull(cart.GetComponent<BoxCollider>());
		Assert.All(barrels, b => Assert.True(b.isTrigger && b.rigidbody.isKinematic));

		// Only "CarMask" removes the cart's trigger and makes both barrels solid, dynamic and
		// falling, failing the level soon after.
		cart.gameObject.SendMessage("OnTriggerEnter", Body("CarMask"));
		Assert.Null(cart.GetComponent<BoxCollider>());
		Assert.All(barrels, b => Assert.False(b.isTrigger || b.rigidbody.isKinematic || !b.rigidbody.useGravity));
		EndsAfter(49, 2, "Level failed");
	}

	[Fact]
	public void LandmineGoesWhenAnythingEntersIt()
	{
		landmine mine = new GameObject("Landmine").AddComponent<landmine>();
		mine.gameObject.SendMessage("OnTriggerEnter", Body("Rock"));
		// A destroyed UnityEngine.Object converts to false, so this checks that the mine's object
		// is gone.
		Assert.False(mine.gameObject);
	}

	[Fact]
	public void DetectorAddsATriggerAndLogsWhatEntersIt()
	{
		Detector detector = new GameObject("Detector").AddComponent<Detector>();
		PlayerLoop.Frame();
		Assert.True(detector.GetComponent<BoxCollider>().isTrigger);
		Collider tractor = Body("Tractor");
		// Log captures console output; the detector writes its entrant's name after "collision".
		Assert.Equal("collision Tractor", Log(() => detector.gameObject.SendMessage("OnTriggerEnter", tractor)).Trim());
	}
}
