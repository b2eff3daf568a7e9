/*
 * Checks the tutorial overlay on the menu scene: how it frames a target button with a tap box,
 * pointer and rectangle marker, follows the target as it moves, lets only taps on the target
 * through, and gives the menu back when it is destroyed. Further tests check the pointer's bobbing
 * and placement, the rectangle's corners, and the tutorial camera copying another camera.
 * Positions are compared with a 0.01 tolerance.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using State = SaveGame.TutorialInfo.MaintutorialState;

public class OverlayTests
{
	static void Near(Vector3 _expected, Vector3 _actual)
	{
		Assert.True(Vector3.Distance(_expected, _actual) < 0.01f, _expected + " != " + _actual);
	}

	/// <summary>
	/// Starts the menu with the tutorial finished, so no stage runs, then clones the tutorial
	/// prefab that the scene registers under "tutorialPrefab".
	/// </summary>
	static Tutorial NewTutorial()
	{
		Menu(TypeBuild.F1, State.Done);
		return Object.Instantiate(Get<GameObject>("tutorialPrefab")).GetComponent<Tutorial>();
	}

	static BoundingBoxButton Button(string _name)
	{
		return Object.FindObjectsOfType<BoundingBoxButton>().First(b => b.name == _name);
	}

	[Fact]
	public void TutorialFramesItsTargetForwardsTapsOnItAndBlocksTheRest()
	{
		Tutorial tutorial = NewTutorial();
		// The clone is expected to switch off DeliveryManager and NewPartsChecker until it is
		// destroyed.
		Assert.False(Object.FindObjectOfType<DeliveryManager>().enabled || Object.FindObjectOfType<NewPartsChecker>().enabled);
		// A pop-up shown while the tutorial is up is held back and is expected to appear only
		// after the tutorial is destroyed.
		CharacterPopUp.ShowCharacterTutorialPopUp(CharacterPopUp.Character.Mechanic, "HELD", null, 5);
		BoundingBoxButton money = Button("Money");
		int moneyTaps = 0, gasTaps = 0;
		money.onTouch += (_button) => moneyTaps++;
		Button("Gas").onTouch += (_button) => gasTaps++;
		tutorial.SetTarget(Get<Camera>("camera2D"), money, money.gameObject);
		Engine.Frames(2);
		Shows("none", "Money");
		BoxCollider box = tutorial.tutorialUIControl.GetComponent<BoxCollider>();
		// The money button's box is centred at (-300, 280) with size 160 x 80, so the pointer sits
		// on its bottom edge at y 280 - 40 = 240 and the marker corners are the centre minus and
		// plus the half size, (-380, 240) and (-220, 320).
		Near(new Vector3(-300f, 280f, 0f), box.transform.TransformPoint(box.center));
		Near(new Vector3(160f, 80f, 0f), box.size);
		Near(new Vector3(-300f, 240f, 0f), tutorial.tutorialPointer.transform.position);
		Near(new Vector3(-380f, 240f, 0f), tutorial.rectangleMarker.bottomLeft.position);
		Near(new Vector3(-220f, 320f, 0f), tutorial.rectangleMarker.topRight.position);

		// After a 50 unit move to the right, one frame is enough for the box centre to follow to x
		// -250 and the top-right corner to x -170.
		money.transform.position += new Vector3(50f, 0f, 0f);
		Engine.Frame();
		Near(new Vector3(-250f, 280f, 0f), box.transform.TransformPoint(box.center));
		Near(new Vector3(-170f, 320f, 0f), tutorial.rectangleMarker.topRight.position);
		// Both taps land, but only the framed button's onTouch handler is expected to run.
		Tap("Money");
		Tap("Gas");
		Assert.Equal(1, moneyTaps);
		Assert.Equal(0, gasTaps);

		// Disable dims the button to 0.35 alpha and switches its collider off; Enable puts both
		// back.
		Tutorial.Disable(money.transform);
		Assert.Equal(0.35f, Alpha("Money"));
		Assert.False(money.GetComponent<Collider>().enabled);
		Tutorial.Enable(money.transform);
		Assert.Equal(1f, Alpha("Money"));
		Assert.True(money.GetComponent<Collider>().enabled);

		// Destroy only queues the object, so a frame must pass before the held pop-up shows and
		// the managers are back on.
		Object.Destroy(tutorial.gameObject);
		Engine.Frame();
		Shows("HELD [OK]", "nothing");
		Assert.True(Object.FindObjectOfType<DeliveryManager>().enabled && Object.FindObjectOfType<NewPartsChecker>().enabled);
	}

	[Fact]
	public void PointerBobsAndPointsAboveOrBelowAndRectangleMarksTheCorners()
	{
		Tutorial tutorial = NewTutorial();
		TutorialPointer pointer = tutorial.tutorialPointer;
		// Samples the pointer sprite's height once per frame for 30 frames: it is expected to peak
		// between 45 and 50 and, after the first 10 frames, to drop between 0 and 5.
		float[] heights = Enumerable.Range(0, 30).Select(i =>
		{
			Engine.Frame();
			return pointer.sprite.transform.localPosition.y;
		}).ToArray();
		Assert.InRange(heights.Max(), 45f, 50f);
		Assert.InRange(heights.Skip(10).Min(), 0f, 5f);

		// A 40 x 20 box at y 100 puts the pointer on its top edge at y 110 pointing up; the same
		// box at y 250 puts it on the bottom edge at y 240 pointing down.
		pointer.SetBounds(new Bounds(new Vector3(10f, 100f, 0f), new Vector3(40f, 20f, 0f)));
		Near(new Vector3(10f, 110f, 0f), pointer.transform.position);
		Near(Vector3.up, pointer.transform.rotation * Vector3.up);
		pointer.SetBounds(new Bounds(new Vector3(10f, 250f, 0f), new Vector3(40f, 20f, 0f)));
		Near(new Vector3(10f, 240f, 0f), pointer.transform.position);
		Near(-Vector3.up, pointer.transform.rotation * Vector3.up);

		RectangleMarker rectangle = tutorial.rectangleMarker;
		// A 100 x 60 box at the origin puts the four corners at plus or minus 50 in x and 30 in y.
		rectangle.SetBounds(new Bounds(Vector3.zero, new Vector3(100f, 60f, 0f)));
		Near(new Vector3(-50f, 30f, 0f), rectangle.topLeft.position);
		Near(new Vector3(50f, 30f, 0f), rectangle.topRight.position);
		Near(new Vector3(-50f, -30f, 0f), rectangle.bottomLeft.position);
		Near(new Vector3(50f, -30f, 0f), rectangle.bottomRight.position);
	}

	[Fact]
	public void TutorialCameraCopiesItsTargetThenKeepsTheSizeInSync()
	{
		Scene.New();
		Camera target = new GameObject("Target").AddComponent<Camera>();
		target.transform.position = new Vector3(1f, 2f, 3f);
		target.orthographicSize = 7f;
		target.nearClipPlane = 2f;
		target.farClipPlane = 50f;
		target.rect = new Rect(0.5f, 0f, 0.5f, 1f);
		GameObject go = new GameObject("Copy");
		Camera copy = go.AddComponent<Camera>();
		// Set is expected to copy the target's position and camera settings at once; only the size
		// is checked again after a frame, once the target has changed.
		go.AddComponent<TutorialCamera>().Set(target);
		Near(target.transform.position, go.transform.position);
		Assert.Equal(new[] { 7f, 2f, 50f, 0.5f }, new[] { copy.orthographicSize, copy.nearClipPlane, copy.farClipPlane, copy.rect.x });
		target.orthographicSize = 9f;
		Engine.Frame();
		Assert.Equal(9f, copy.orthographicSize);
	}
}
