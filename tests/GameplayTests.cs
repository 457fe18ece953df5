/*
 * Runs the Gameplay scene with a chosen level and car, then advances simulated time with Game.Wait
 * and sends triggers and button presses through Game.Enter and Game.Command. The tests check which
 * objects exist, physics and renderer flags, animator triggers and saved preferences. Passengers
 * are collected before boarding, because boarding moves them under the taxi. The traffic tests log
 * which waypoint a car is near, frame by frame, to check the order it visits them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// The selection is written before Scenes.Fresh so it is in place when Gameplay loads. Fresh
    /// also deletes the preferences file, so coin and unlock values start unwritten.
    /// </summary>
    static void Play(int level, int car)
    {
        GameManager.Instance.selected_Level = level;
        GameManager.Instance.selected_Player = car;
        Scenes.Fresh("Gameplay");
    }

    /// <summary>
    /// Children come back in hierarchy order, so index i matches the stop's i-th spawn point and
    /// the taxi's i-th sitting point.
    /// </summary>
    static PassengerAnimation[] Passengers() => GameObject.Find("Passenger Stop").transform.GetComponentsInChildren<PassengerAnimation>();

    [Fact]
    public void OnlyTheChosenCarIsInPlay()
    {
        // Choosing car 2 leaves Taxi 2 as the only taxi in the scene, and level 1 shows its
        // pick-up objective.
        Play(1, 2);
        Assert.NotNull(GameObject.Find("Taxi 2"));
        Assert.Null(GameObject.Find("Taxi 1"));
        Assert.Null(GameObject.Find("Taxi 3"));
        Assert.NotNull(GameObject.Find("Level 1: pick up the passengers"));
    }

    [Fact]
    public void AStopGetsOneToThreePassengersAtItsPoints()
    {
        Play(1, 1);
        Transform stop = GameObject.Find("Passenger Stop").transform;
        PassengerAnimation[] passengers = Passengers();
        Assert.InRange(passengers.Length, 1, 3);
        for (int i = 0; i < passengers.Length; i++)
        {
            Assert.Same(stop, passengers[i].transform.parent);
            // Each passenger stands exactly on the stop child with its own index, so the stop's
            // children act as ordered spawn points.
            Assert.Equal(stop.GetChild(i).position, passengers[i].transform.position);
            Assert.StartsWith("Passenger ", passengers[i].gameObject.name);
        }
    }

    [Fact]
    public void PassengersBoardAtTheNearerDoorAndRideWithTheCar()
    {
        Play(1, 1);
        PickPassenger taxi = Scenes.Get<PickPassenger>("Taxi 1");
        // Turning the taxi round about the vertical axis is what makes EntryPoint2 the nearer
        // door, which the loop below expects every passenger to use.
        taxi.transform.rotation = Quaternion.Euler(0, 180, 0);
        PassengerAnimation[] passengers = Passengers();
        // Entering the pick-up trigger is expected to hide the stop, its collider and its minimap
        // icon at once, and to freeze the taxi.
        Game.Enter("PickPoint");
        Assert.False(Scenes.Get<BoxCollider>("Passenger Stop").enabled);
        Assert.False(Scenes.Get<MeshRenderer>("Passenger Stop").enabled);
        Assert.False(Scenes.Get<bl_MiniMapItem>("Passenger Stop").iconShown);
        Assert.True(taxi.GetComponent<Rigidbody>().isKinematic);
        // After one frame only the first passenger walks; the rest wait their turn.
        Game.Wait(Game.FrameLength);
        Assert.True(passengers[0].move);
        Assert.All(passengers.Skip(1), p => Assert.False(p.move));

        // Six seconds are enough for every passenger to board, which releases the taxi and moves
        // the objective to the station.
        Game.Wait(6);
        Assert.False(taxi.GetComponent<Rigidbody>().isKinematic);
        Assert.NotNull(GameObject.Find("Level 1: drop them at the station"));
        // Moving the taxi far away shows the passengers ride as its children: they must still sit
        // on its sitting points, to 3 decimal places.
        taxi.transform.position = new Vector3(50, 0, 50);
        for (int i = 0; i < passengers.Length; i++)
        {
            Assert.Same(taxi.EntryPoint2, passengers[i].EntryPoint);
            Assert.Same(taxi.transform, passengers[i].transform.parent);
            Assert.Equal("Sit", passengers[i].ani.trigger);
            Assert.Equal(0, Vector3.Distance(taxi.SittingPoints[i].position, passengers[i].transform.position), 3);
        }
    }

    [Fact]
    public void DroppedPassengersStandAtTheStationAndTheLevelCompletes()
    {
        Play(1, 1);
        PickPassenger taxi = Scenes.Get<PickPassenger>("Taxi 1");
        PassengerAnimation[] passengers = Passengers();
        Game.Command("enter PickPoint");
        Game.Wait(6);
        Game.Command("enter FinishPoint");
        Assert.False(Scenes.Get<bl_MiniMapItem>("Station").iconShown);
        Assert.True(taxi.GetComponent<Rigidbody>().isKinematic);
        // The taxi stays frozen for 2 s per passenger. With 3 passengers it is still kinematic at
        // 5.9 s and free again at 6.1 s.
        Game.Wait(2 * passengers.Length - 0.1f);
        Assert.True(taxi.GetComponent<Rigidbody>().isKinematic);
        Game.Wait(0.2f);
        Assert.False(taxi.GetComponent<Rigidbody>().isKinematic);
        // The passenger index j is back at 0 once everyone is dropped.
        Assert.Equal(0, taxi.j);
        Transform station = GameObject.Find("Station").transform;
        for (int i = 0; i < passengers.Length; i++)
        {
            Assert.Same(taxi.EntryPoint, passengers[i].EntryPoint);
            Assert.Null(passengers[i].transform.parent);
            Assert.Equal("Idle", passengers[i].ani.trigger);
            Assert.Equal(station.GetChild(i).position, passengers[i].transform.position);
        }
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCoins"));
        Assert.NotNull(GameObject.Find("Level Complete"));
        // A level key read as false means unlocked, so finishing level 1 writes level2 as false.
        Assert.False(PlayerPrefsXY.GetBool("level2", true));
    }

    [Fact]
    public void CharacterGetsInAndOutOnLevelsOneToFourOnly()
    {
        Play(4, 1);
        Transform character = GameObject.Find("Character").transform;
        // On level 4, Pick Left switches to the left camera and turns the character so both its x
        // and z facing exceed 0.7, about 45 degrees between them.
        Game.Command("press Pick Left");
        Assert.NotNull(GameObject.Find("Left Camera"));
        Vector3 facing = character.rotation * new Vector3(0, 0, 1);
        Assert.True(facing.x > 0.7f && facing.z > 0.7f);
        Game.Command("enter Car");
        Assert.Null(GameObject.Find("Left Camera"));
        Assert.False(Scenes.Get<Rigidbody>("Parked Car").isKinematic);
        Assert.False(Scenes.Get<SkinnedMeshRenderer>("Body").enabled);
        Game.Command("press Drop Right");
        Assert.NotNull(GameObject.Find("Right Camera"));
        Assert.Equal(GameObject.Find("Right Start Point").transform.position, character.position);
        Assert.True(Scenes.Get<SkinnedMeshRenderer>("Body").enabled);
        Assert.Equal("Walk", character.GetComponent<Animator>().trigger);
        // Reaching the drop point on level 4 unlocks level 5.
        Game.Command("enter DropPointStand");
        Assert.False(PlayerPrefsXY.GetBool("level5", true));

        // On level 5 the character steps are skipped: entering the car changes nothing, and level6
        // is never written.
        Play(5, 1);
        Game.Command("enter Car");
        Game.Command("enter DropPointStand");
        Assert.True(Scenes.Get<Rigidbody>("Parked Car").isKinematic);
        Assert.True(Scenes.Get<SkinnedMeshRenderer>("Body").enabled);
        Assert.False(PlayerPrefs.HasKey("level6"));
    }

    [Fact]
    public void TrafficGoesRoundItsWaypointsInOrder()
    {
        Play(1, 1);
        Transform car = GameObject.Find("Traffic Car").transform;
        Transform route = GameObject.Find("Traffic Car Route").transform;
        Transform walker = GameObject.Find("Walker").transform;
        Vector3 walkerStart = walker.position;
        Quaternion tyre = car.GetChild(1).rotation;
        List<int> reached = new List<int>();
        for (int frame = 0; frame < 1200; frame++)
        {
            Game.Wait(Game.FrameLength);
            // By frame 100 the walker must have moved more than 2 units from where it started.
            Assert.True(frame != 100 || Vector3.Distance(walkerStart, walker.position) > 2);
            for (int k = 0; k < 4; k++)
            {
                // A waypoint is logged only when the car is within 2 units and it differs from the
                // last entry, so lingering near one point logs it once.
                if (Vector3.Distance(car.position, route.GetChild(k).position) < 2 && (reached.Count == 0 || reached[^1] != k))
                {
                    reached.Add(k);
                }
            }
        }
        // The sequence 0, 1, 2, 3, 0, 1 shows the route wraps from the last point back to the
        // first.
        Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, reached.Take(6));
        Assert.NotEqual(tyre, car.GetChild(1).rotation);
    }

    [Fact]
    public void TrafficWithSpareWaypointSlotsGoesBackToTheFirst()
    {
        Play(1, 1);
        Transform route = GameObject.Find("Walker Route").transform;
        GameObject walker = new GameObject("Spare Walker");
        walker.AddComponent<CharacterController>();
        TraficAI traffic = walker.AddComponent<TraficAI>();
        traffic.Points = route.gameObject;
        // Six slots for a route with four children leaves two slots unfilled.
        traffic.wayPoints = new Transform[6];
        traffic.Human = true;
        traffic.speed = 10;
        walker.transform.position = route.GetChild(0).position;
        bool last = false, backAtFirst = false;
        for (int frame = 0; frame < 600; frame++)
        {
            Game.Wait(Game.FrameLength);
            last |= Vector3.Distance(walker.transform.position, route.GetChild(3).position) < 2;
            // The flag latches only after the last route point has been reached, so being at the
            // start at the beginning does not count.
            backAtFirst |= last && Vector3.Distance(walker.transform.position, route.GetChild(0).position) < 2;
        }
        Assert.True(backAtFirst);
    }
}
