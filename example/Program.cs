// The host's part for one parking level: it builds the level from the game's own classes, plays frames
// through the engine stand-in, sends the trigger messages physics would send, and prints what the game computed.
using System;
using UnityEngine;
using UnityEngine.UI;

// Fixed step in seconds for every Host.Frame call below, so a 0.5 s Drive runs five frames and a 1
// s Drive runs ten.
const float frame = 0.1f;
Main.Sington();
// CarParkGameRule's Awake stores this instance in CarParkGameRule.single, which the final report
// reads for parkFailTimes.
new GameObject("GameRule").AddComponent<CarParkGameRule>();

GameObject barPrefab = new GameObject("ParkInfo");
ParkInfo barInfo = barPrefab.AddComponent<ParkInfo>();
GameObject fill = new GameObject("Fill");
fill.transform.SetParent(barPrefab.transform);
barInfo.bar = fill.AddComponent<Image>();

GameObject areaObj = new GameObject("ParkArea");
ParkArea area = areaObj.AddComponent<ParkArea>();
area.parkinfo = barPrefab;
area.needDir = true;
// Sides follows the order of sideNames, so index 0 is the front trigger and index 1 is the back
// one.
area.Sides = new ParkTriger[4];
string[] sideNames = { "front", "back", "left", "right" };
for (int i = 0; i < 4; i++)
{
    area.Sides[i] = Trigger(sideNames[i]);
}
area.center = Trigger("center");

GameObject trailer = new GameObject("Trailer");
trailer.AddComponent<Rigidbody>().isKinematic = true;
trailer.AddComponent<CharacterJoint>();
areaObj.AddComponent<ConnectBodyToTruck>().body = trailer;

GameObject truck = new GameObject("Truck");
Rigidbody truckBody = truck.AddComponent<Rigidbody>();
PartyBus bus = truck.AddComponent<PartyBus>();
GameObject parkCube = new GameObject("ParkCube");
parkCube.transform.SetParent(truck.transform);
Collider truckCollider = parkCube.AddComponent<Collider>();
GameObject connect = new GameObject("Connect");
connect.transform.SetParent(truck.transform);
// With the truck unrotated, Connect's world position is the truck's plus (0, 1, -4); with the
// truck stopped at (0, 0, -0.5) that gives (0, 1, -4.5).
connect.transform.localPosition = new Vector3(0, 1, -4);
truck.transform.position = new Vector3(0, 0, -6);

GameObject coinsObj = new GameObject("Coins");
Coins coins = coinsObj.AddComponent<Coins>();
coins.text = coinsObj.AddComponent<Text>();

Console.WriteLine("Level built: a ParkArea with sides front, back, left, right and a center; the truck at " + truck.transform.position);
// Over the five drives the truck's z goes -6, -4.5, -1.5, 1.5, 0.5, -0.5, before float rounding.
Drive(new Vector3(0, 0, 3), 0.5f);
Touch("OnTriggerEnter", area.Sides[1]);
Touch("OnTriggerEnter", area.center);
Drive(new Vector3(0, 0, 3), 1f);
Touch("OnTriggerExit", area.Sides[1]);
Drive(new Vector3(0, 0, 3), 1f);
Touch("OnTriggerEnter", area.Sides[0]);
Drive(new Vector3(0, 0, -2), 0.5f);
Touch("OnTriggerExit", area.Sides[0]);
Drive(new Vector3(0, 0, -2), 0.5f);
Console.WriteLine("The truck stops at " + truck.transform.position);
// Drive leaves its last velocity on the body, so it is zeroed before the remaining frames run.
truckBody.velocity = Vector3.zero;
// Advances 0.1 s frames until the area reports success, printing the bar fill only while a bar
// exists.
while (!area.succeed)
{
    Host.Frame(frame);
    if (area.bar)
    {
        Console.WriteLine(string.Format("  bar fill {0:F2} (park time {1:F1} of {2:F1} s)", area.bar.bar.fillAmount, area.time, area.completeTime));
    }
}
Console.WriteLine("Park complete: succeed " + area.succeed + ", bar removed " + (area.bar == null) + ", center left " + CarParkGameRule.single.ingameMission.parkFailTimes + " times");
Console.WriteLine("Trailer joined: at " + trailer.transform.position + " (Connect at " + connect.transform.position + "), joint to "
    + trailer.GetComponent<CharacterJoint>().connectedBody.name + ", truck's body " + bus.nowConnetBody.name + ", kinematic " + trailer.GetComponent<Rigidbody>().isKinematic);
Console.WriteLine("Coins shown: " + coins.text.text);

ParkTriger Trigger(string name)
{
    GameObject side = new GameObject(name);
    side.transform.SetParent(areaObj.transform);
    side.AddComponent<Collider>();
    return side.AddComponent<ParkTriger>();
}

// Passes the truck's ParkCube collider as the message argument, as a physics trigger contact
// would, then prints the trigger's hitCount.
void Touch(string message, ParkTriger trigger)
{
    trigger.SendMessage(message, truckCollider);
    Console.WriteLine(message + " " + trigger.name + ": it counts " + trigger.hitCount + " ParkCube");
}

void Drive(Vector3 velocity, float seconds)
{
    truckBody.velocity = velocity;
    // The 0.001 s margin stops float build-up in t from adding a frame: for 1 s the loop ends
    // after ten steps even if t lands just under 1.0.
    for (float t = 0; t < seconds - 0.001f; t += frame)
    {
        truck.transform.position += velocity * frame;
        Host.Frame(frame);
    }
    Console.WriteLine(string.Format("Driving at {0} for {1:F1} s: the truck at {2}, park time {3:F1} s", velocity, seconds, truck.transform.position, area.time));
}
