using System;
using UnityEngine;
using Xunit;

// The engine's clock and scene are shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the example's scene and runs its first frame, so both scripts have started.
public abstract class SceneTest
{
	protected readonly Scene scene = Scene.Build ();

	protected SceneTest () => Frames (1);

	protected static void Frames (int count)
	{
		for (int i = 0; i < count; i++) MonoBehaviour.RunFrame (0.1f);
	}
}

public class CameraTests : SceneTest
{
	Transform Transform => scene.camera.transform;
	float FieldOfView => scene.camera.GetComponent<Camera> ().fieldOfView;

	[Fact]
	public void OrbitsRoundTheTargetAtItsSpeedWithTheTiltOfItsHeight ()
	{
		Frames (9);
		// Ten frames at 10 degrees a second turn (0, 3, -10) by 10 degrees round the target's axis.
		Assert.Equal (-10 * Math.Sin (Math.PI / 18), Transform.position.x, 3);
		Assert.Equal (-10 * Math.Cos (Math.PI / 18), Transform.position.z, 3);
		Assert.Equal (3, Transform.position.y, 3);
		Assert.Equal (10, Transform.eulerAngles.y, 3);
		Assert.Equal (22, Transform.eulerAngles.x, 3);
	}

	[Fact]
	public void HeldDirectionsChangeTheSpeedWithinMaxSpeed ()
	{
		scene.camera.IncreaseLeft ();
		Frames (10);
		scene.camera.StopIncreasing ();
		Frames (1);
		Assert.Equal (30, scene.camera.speed, 3);
		scene.camera.IncreaseRight ();
		Frames (80);
		Assert.Equal (-100, scene.camera.speed, 3);
	}

	[Fact]
	public void StopMovementZeroesTheSpeedButLeavesAHeldDirection ()
	{
		scene.camera.IncreaseLeft ();
		scene.camera.StopMovement ();
		Assert.Equal (0, scene.camera.speed);
		Frames (1);
		Assert.Equal (2, scene.camera.speed, 3);
	}

	[Fact]
	public void ZoomChangesTheFieldOfViewWithinItsLimits ()
	{
		scene.camera.ZoomOut ();
		Frames (10);
		scene.camera.StopZooming ();
		Assert.Equal (61, FieldOfView, 3);
		scene.camera.ZoomIn ();
		Frames (10);
		Assert.Equal (60, FieldOfView, 3);
		scene.camera.zoomSpeed = 100;
		Frames (4);
		Assert.Equal (25, FieldOfView, 3);
		scene.camera.StopZooming ();
		scene.camera.ZoomOut ();
		Frames (5);
		Assert.Equal (70, FieldOfView, 3);
	}

	[Fact]
	public void HeightMovesWithinItsLimitsAndTheTiltFollows ()
	{
		scene.camera.Raise ();
		Frames (10);
		Assert.Equal (4, Transform.position.y, 3);
		Assert.Equal (28, Transform.eulerAngles.x, 3);
		Frames (30);
		scene.camera.StopRise ();
		Assert.Equal (6, Transform.position.y, 3);
		Assert.Equal (40, Transform.eulerAngles.x, 3);
		scene.camera.Lower ();
		Frames (60);
		Assert.Equal (1, Transform.position.y, 3);
		Assert.Equal (10, Transform.eulerAngles.x, 3);
		// Equal height limits, as on a freshly added component, give minTilt.
		scene.camera.maxHeight = 1;
		Frames (1);
		Assert.Equal (10, Transform.eulerAngles.x, 3);
	}
}
