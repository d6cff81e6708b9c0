/*
 * Builds a parking area from four side triggers and a centre trigger, a truck carrying the
 * ParkCube collider, and a trailer body. Trigger messages are then sent to check the park timer,
 * success, fail counting and hooking the trailer to the truck. Observer counts ParkComplete and
 * MissionComplete notifications. xUnit runs the constructor before each test, so each test starts
 * from a fresh scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkingTests : World
{
    public class Observer : MonoBehaviour
    {
        public int parks, ends;

        void ParkComplete()
        {
            parks++;
        }

        void MissionComplete()
        {
            ends++;
        }
    }

    ParkArea area;
    ParkTriger[] t = new ParkTriger[5];
    Rigidbody truck, body;
    Collider cube;
    Observer seen;
    IngameMission mission;

    public ParkingTests()
    {
        area = Make<ParkArea>();
        area.parkinfo = Make<ParkInfo>().gameObject;
        area.parkinfo.GetComponent<ParkInfo>().bar = area.parkinfo.AddComponent<Image>();
        for (int i = 0; i < 5; i++)
        {
            t[i] = Make<ParkTriger>(i < 4 ? "side" : "center");
        }
        area.Sides = new[] { t[0], t[1], t[2], t[3] };
        area.center = t[4];
        truck = Make<PartyBus>().gameObject.AddComponent<Rigidbody>();
        // Only a collider named ParkCube under the truck counts for the triggers, as
        // OtherCollidersAreNotCounted shows.
        cube = Make<Collider>("ParkCube");
        cube.transform.SetParent(truck.transform);
        Transform connect = new GameObject("Connect").transform;
        connect.SetParent(truck.transform);
        // The hook point is 1 up and 4 behind the truck, so a truck at (3, 0, -6) puts the parked
        // trailer at (3, 1, -10).
        connect.localPosition = new Vector3(0, 1, -4);
        body = Make<CharacterJoint>().gameObject.AddComponent<Rigidbody>();
        // The body stays kinematic until parking joins it to the truck, which turns this off.
        body.isKinematic = true;
        area.gameObject.AddComponent<ConnectBodyToTruck>().body = body.gameObject;
        seen = Make<Observer>();
        NotificationCenter.DefaultCenter.AddObserver(seen, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(seen, "MissionComplete");
        mission = Make<CarParkGameRule>().ingameMission;
    }

    /// <summary>
    /// Sends the trigger message straight to trigger i, using the ParkCube unless another collider
    /// is given.
    /// </summary>
    void Touch(int i, bool enter = true, Collider c = null)
    {
        t[i].SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", c ?? cube);
    }

    [Fact]
    public void StoppedTruckInTheCenterParks()
    {
        Touch(4);
        // The bar is about half full after 1.05 s, so a park needs about two seconds in the
        // centre; the template and the running bar make two ParkInfo objects.
        Play(1.05f);
        ParkInfo bar = area.bar;
        Assert.InRange(bar.bar.fillAmount, 0.45f, 0.55f);
        Assert.Equal(2, Object.FindObjectsOfType<ParkInfo>().Length);
        Play(1.05f);
        // After about 2.1 s the park succeeds and the bar is destroyed; ParkComplete is seen
        // within the next second.
        Assert.True(area.succeed && bar == null);
        Play(1f);
        Assert.Equal(1, seen.parks);
        Assert.Empty(errors);
    }

    [Fact]
    public void ParkingHooksTheTrailerToTheTruck()
    {
        truck.transform.position = new Vector3(3, 0, -6);
        Touch(4);
        Play(2.5f);
        Assert.True(body.transform.position == new Vector3(3, 1, -10));
        Assert.Same(truck, body.GetComponent<CharacterJoint>().connectedBody);
        Assert.Same(body.gameObject, truck.GetComponent<PartyBus>().nowConnetBody);
        Assert.False(body.isKinematic);
    }

    /// <summary>
    /// The horizontal speed decides: 0.1 fails, and 0.09 parks even with an upward speed of 5. With
    /// needDir the truck must also face within 44 to 46 degrees (44 parks, 46 fails), while without
    /// needDir even 180 parks.
    /// </summary>
    [Theory]
    [InlineData(0.1f, 0, 0, false, false)]
    [InlineData(0.09f, 5, 0, false, true)]
    [InlineData(0, 0, 46, true, false)]
    [InlineData(0, 0, 44, true, true)]
    [InlineData(0, 0, 180, false, true)]
    public void SpeedAndDirectionDecide(float speed, float up, float yaw, bool needDir, bool parks)
    {
        area.needDir = needDir;
        truck.velocity = new Vector3(speed, up, 0);
        truck.transform.rotation = Quaternion.Euler(0, yaw, 0);
        Touch(4);
        Play(2.5f);
        Assert.Equal(parks, area.succeed);
        Assert.True(area.bar == null);
    }

    [Fact]
    public void TouchingASideStartsTheTimeAgain()
    {
        Touch(4);
        for (int i = 0; i < 4; i++)
        {
            Play(1.5f);
            // Touching a side while in the centre holds the timer at zero; after the side is left
            // it counts again, and the park succeeds 2.1 s later with no fail counted.
            Touch(i);
            Play(0.5f);
            Assert.Equal(0, area.time);
            Touch(i, false);
        }
        Play(2.1f);
        Assert.True(area.succeed);
        Assert.Equal(0, mission.parkFailTimes);
    }

    [Fact]
    public void LeavingTheCenterDropsTheBarAndCountsAFail()
    {
        Touch(4);
        Play(1f);
        ParkInfo bar = area.bar;
        Touch(4, false);
        Play(2f);
        // Leaving the centre after 1 s removes the bar without success and adds one fail to the
        // mission.
        Assert.True(bar == null && !area.succeed);
        Assert.Equal(1, mission.parkFailTimes);
    }

    [Fact]
    public void OtherCollidersAreNotCounted()
    {
        Collider wheel = Make<Collider>("Wheel");
        wheel.transform.SetParent(truck.transform);
        Touch(4, true, wheel);
        Play(2.5f);
        // A non-ParkCube collider starts no bar, and its touching a side or leaving the centre
        // changes nothing, so the ParkCube park still succeeds.
        Assert.True(area.bar == null);
        Touch(0, true, wheel);
        Touch(4);
        Touch(4, false, wheel);
        Play(2.1f);
        Assert.True(area.succeed);
        Assert.Equal(0, mission.parkFailTimes);
    }

    [Fact]
    public void TrailerSetsUpThenLeavesItsParent()
    {
        truck.transform.position = new Vector3(10, 0, 0);
        truck.transform.rotation = Quaternion.Euler(0, 90, 0);
        // Trailer first applies pos and angle locally under the truck, makes the body kinematic
        // and sets its centre of mass to the centre's local position. A frame later it unparents
        // and keeps its world pose: truck at (10, 0, 0) yawed 90 plus local (0, 0, 5) gives (15,
        // 0, 0), and the yaw becomes 120.
        Trailer trailer = body.gameObject.AddComponent<Trailer>();
        body.transform.SetParent(truck.transform, false);
        trailer.center = new GameObject().transform;
        trailer.center.SetParent(body.transform);
        trailer.center.localPosition = Vector3.one;
        trailer.pos = new Vector3(0, 0, 5);
        trailer.angle = new Vector3(0, 30, 0);
        body.isKinematic = false;
        Play(0.5f);
        Assert.True(body.centerOfMass == Vector3.one && body.isKinematic);
        Assert.True(body.transform.localPosition == trailer.pos && body.transform.localEulerAngles == trailer.angle);
        Assert.Same(truck.transform, body.transform.parent);
        Play(0.05f);
        Assert.Null(body.transform.parent);
        Assert.True(body.transform.position == new Vector3(15, 0, 0));
        Assert.Equal(120, body.transform.eulerAngles.y, 3);
        // SaveData copies the current world position and local angles back into pos and angle.
        trailer.SendMessage("SaveData");
        Assert.True(trailer.pos == body.transform.position && trailer.angle == body.transform.localEulerAngles);
    }

    [Theory]
    [InlineData("Player", 1)]
    [InlineData("Untagged", 0)]
    public void EndTriggerPostsForThePlayerOnly(string tag, int posts)
    {
        EndTriger end = Make<EndTriger>();
        Play(0.05f);
        cube.gameObject.tag = tag;
        end.SendMessage("OnTriggerEnter", cube);
        Assert.Equal(posts, seen.ends);
    }
}
