/*
 * Puts hand-made people into a freshly built level and steps the engine frame by frame. It checks
 * each person's animation state, position and the effects of their roles: walking paths, panic,
 * shooting, attacking, stealing, chasing, carrying, planting, riding, dying and screen indicators.
 * Person and At build people and waypoints, Spawn activates them, and State reads the Transition
 * value held in the State integer of the animator on a direct child named Body. StepUntil and
 * Moved turn frame stepping into bounded waits and distances. The constructor resets the game and
 * marks the mission as begun for each test, since xUnit makes a new instance per test.
 */
using System;
using UnityEngine;
using Xunit;
using T = Point.Transition;

public class PeopleTests {
    readonly Level level;

    public PeopleTests () {
        Game.Reset();
        level = Level.Build();
        Constants.BeginPressed = true;
        LMC.g_enemyUnitsRemaining = 1;
    }

    /// <summary>
    /// With no points the person gets null as its path and stands where it is placed. Otherwise the
    /// points become a path object named after the person.
    /// </summary>
    static PrisonerBehaviour Person (string name, float x, float z, params Point[] path) {
        return Level.Person(name, new Vector3(x, 0, z), path.Length == 0 ? null : Level.Path(name + " path", path));
    }

    /// <summary>
    /// stay is the time spent at the point, anim the animation played there, and arrive the gait
    /// for the leg leading to it. In the first test, MALERUN on the second point gives RUNNING on
    /// the way there.
    /// </summary>
    static Point At (float x, float z, float stay, Point.Anim anim = Point.Anim.NONE, T arrive = T.NONE) {
        return Level.Waypoint(new Vector3(x, 0, z), stay, anim, arrive);
    }

    static void Spawn (params PrisonerBehaviour[] people) {
        foreach (PrisonerBehaviour person in people) {
            person.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// FindChild looks at direct children only, so a Body nested deeper, as under a carried body,
    /// is not the one read.
    /// </summary>
    static T State (PrisonerBehaviour person) {
        return (T)person.transform.FindChild("Body").GetComponent<Animator>().GetInteger("State");
    }

    static float Distance (Component a, Component b) {
        return Vector3.Distance(a.transform.position, b.transform.position);
    }

    /// <summary>How far the person goes in that many frames.</summary>
    static float Moved (Component person, int frames) {
        Vector3 from = person.transform.position;
        Engine.Step(frames);
        return Vector3.Distance(from, person.transform.position);
    }

    /// <summary>
    /// The condition is tested before each step and once more at the end. A condition already true
    /// costs no frame, and the result tells whether it held within the limit.
    /// </summary>
    static bool StepUntil (Func<bool> condition, int frames = 1500) {
        for (int i = 0; i < frames && !condition(); i++) {
            Engine.Step();
        }
        return condition();
    }

    [Fact]
    public void PeopleWalkTheirPathsWithEachPointsGaitAndAnimationAndLoop () {
        // The first point is left on foot and waved at, while the second is reached at a run and
        // talked at.
        Point first = At(0, 10, 1f, Point.Anim.WAVE), second = At(10, 10, 1f, Point.Anim.TALK, T.MALERUN);
        PrisonerBehaviour walker = Level.Person("Walker", Vector3.zero, Level.Path("Path", first, second));
        // The stayer follows the walker's own path object with looping off, so it stops at the
        // last point while the walker goes round again.
        PrisonerBehaviour stayer = Level.Person("Stayer", Vector3.zero, walker.TargetGO);
        stayer.loop = false;
        Spawn(walker, stayer);
        Engine.Step(2);
        Assert.Equal(T.WALKING, State(walker));
        // The distance covered in 10 walking frames is the baseline that the running leg must more
        // than double.
        float walked = Moved(walker, 10);

        Assert.True(StepUntil(() => State(walker) == T.WAVE));
        Assert.InRange(Distance(walker, first), 0f, 5f);
        // While waiting at the first point, the walker does not move at all.
        Assert.Equal(0f, Moved(walker, 25));
        Assert.True(StepUntil(() => State(walker) == T.RUNNING));
        Assert.True(Moved(walker, 10) > 2 * walked);
        Assert.True(StepUntil(() => State(walker) == T.TALK));
        Assert.InRange(Distance(walker, second), 0f, 5f);
        Assert.True(StepUntil(() => State(walker) == T.WALKING));
        // Four hundred frames bring the looping walker back to the first point, while the stayer
        // remains at the second.
        Engine.Step(400);
        Assert.InRange(Distance(walker, first), 0f, 5f);
        Assert.InRange(Distance(stayer, second), 0f, 5f);
    }

    [Fact]
    public void ACivilianRunsToItsPanicPointOrItsPanicPathOnThePlayersShot () {
        // A long stay at each person's first waypoint keeps them near their start until the shot.
        PrisonerBehaviour civilian = Person("Civilian", 0, 10, At(0, 11, 100f));
        civilian.PanicPoint = At(-20, 10, 1000f, Point.Anim.SCARED, T.MALERUN);
        PrisonerBehaviour runner = Person("Runner", 10, 10, At(10, 11, 100f));
        runner.PanicPoint = civilian.PanicPoint;
        Point[] panicPath = { At(20, 10, 0f), At(20, 0, 0f) };
        // The runner shares the civilian's PanicPoint, but with a panic path its own behaviour is
        // switched off and it is expected at the path's last point instead.
        runner.gameObject.AddComponent<UsePanicPath>().panicPath = panicPath;
        Spawn(civilian, runner);
        // A few frames let the people get going before the shot.
        Engine.Step(5);

        level.hud.OnFire();
        Engine.Step();
        Assert.Equal(T.RUNNING, State(civilian));
        Assert.Equal(T.RUNNING, State(runner));
        Assert.False(runner.enabled);
        // The run to the panic point is long, so the wait is raised to 2500 frames.
        Assert.True(StepUntil(() => State(civilian) == T.SCARED, 2500));
        Assert.InRange(Distance(civilian, civilian.PanicPoint), 0f, 5f);
        Assert.True(StepUntil(() => Distance(runner, panicPath[1]) < 0.01f, 2500));
        Engine.Step();
        Assert.Equal((T)1, State(runner));
    }

    [Fact]
    public void AShooterRunsToItsShootPointAndShootsThePlayerUntilTheMissionIsLost () {
        PrisonerBehaviour shooter = Person("Shooter", 0, 30, At(0, 31, 100f));
        shooter.canShoot = true;
        // At 40 damage a shot, three hits take the player past 100, which is what ends the mission
        // at the last check.
        shooter.shootDamage = 40f;
        shooter.ShootPoint = At(0, 20, 1000f);
        // The muzzle flash, a child of the shooter, is shown on a shot and shrinks within a few
        // frames.
        shooter.MuzzleFlash = Level.Make("Flash", shooter.transform);
        GameObject smoke = Level.Make("Smoke");
        ParticleSystem particles = smoke.AddComponent<ParticleSystem>();
        // MultiShooter on an effects child holds the smoke object, whose particles must be playing
        // after the first shot.
        Level.Make("Effects", shooter.transform).AddComponent<MultiShooter>().effects = new[] { smoke };
        Spawn(shooter);
        Engine.Step(5);

        level.hud.OnFire();
        Engine.Step();
        Assert.Equal(T.RUNNING, State(shooter));
        Assert.True(StepUntil(() => State(shooter) == T.AIMING));
        Assert.InRange(Distance(shooter, shooter.ShootPoint), 0f, 5f);
        // Once aiming from its shoot point, the shooter stands still.
        Assert.Equal(0f, Moved(shooter, 20));
        Assert.True(StepUntil(() => level.player.playerCurrentHealth < 100f, 300));
        Assert.True(shooter.MuzzleFlash.activeSelf);
        Assert.True(particles.particleCount > 0);
        Assert.True(StepUntil(() => shooter.MuzzleFlash.transform.localScale.x < 0.99f, 5));
        Assert.True(StepUntil(() => Constants.isGameOver, 1000));
        Assert.True(level.resultScreen.gameObject.activeSelf);
    }

    [Fact]
    public void VehiclePeopleShootFromWhereTheyAreOnTheFirstShot () {
        // With no path, the driver stands at z 30 and shoots from there.
        PrisonerBehaviour driver = Person("Driver", 5, 30);
        driver.IsVehicleEnemy = driver.canShoot = true;
        Spawn(driver);
        Engine.Step(2);

        level.hud.OnFire();
        // No frame is stepped after the shot, so a vehicle person must start aiming at once.
        Assert.Equal(T.AIMING, State(driver));
        Assert.True(StepUntil(() => level.player.playerCurrentHealth < 100f, 300));
        Assert.Equal(30f, driver.transform.position.z);
    }

    [Fact]
    public void AnAttackerScaresTheVictimMakesItPleadAndStabs () {
        PrisonerBehaviour victim = Person("Victim", 0, 12, At(0, 40, 100f));
        victim.gameObject.AddComponent<Point>().PlayAnimation = Point.Anim.STAB;
        PrisonerBehaviour attacker = Person("Attacker", 0, 0, At(0, 1, 100f));
        attacker.enemyTarget = victim.transform;
        attacker.AttackAfterTime = 1f;
        attacker.HitEnemyTime = 2f;
        Spawn(victim, attacker);

        Assert.True(StepUntil(() => State(victim) == T.SCARED));
        Vector3 scaredAt = victim.transform.position;
        Assert.True(StepUntil(() => Distance(attacker, victim) < 5f));
        // Once scared, the victim stays put while the attacker closes in.
        Assert.Equal(scaredAt, victim.transform.position);
        Engine.Step(5);
        // Within reach the attacker takes one of the three pleading poses and the player's
        // rotation is no longer identity. A dot product above 0.9 means the victim faces the
        // attacker to within about 25 degrees.
        Assert.Contains(State(attacker), new[] { T.PRAYER, T.COWERINGINFEAR, T.PLEADING });
        Assert.NotEqual(Quaternion.identity, level.player.transform.rotation);
        Assert.True(Vector3.Dot(victim.transform.forward, (attacker.transform.position - victim.transform.position).normalized) > 0.9f);
        Assert.True(StepUntil(() => State(attacker) == T.STABBING, 150));
        Engine.Step(100);
        // After the stab, a rotation set by hand holds for 50 frames, so nothing turns the victim
        // back toward the attacker any longer.
        victim.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Step(50);
        Assert.Equal(90f, victim.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void AThiefSnatchesTheItemAndTheVictimChasesItWhetherWalkingOrStanding () {
        // One victim walks toward a far point and the other waits near its first one, so the
        // snatch is tried on both a moving and a standing victim.
        PrisonerBehaviour walking = Person("Walking victim", 0, 10, At(0, 40, 100f)), standing = Person("Standing victim", 20, 10, At(20, 11, 100f));
        PrisonerBehaviour walkingThief = Thief(walking, 0), standingThief = Thief(standing, 20);
        Spawn(walking, walkingThief, standing, standingThief);

        // Each thief's stolen copy appears, while the walking victim's own purse is hidden and it
        // freaks out.
        Assert.True(StepUntil(() => walkingThief.stolenItem.activeSelf && standingThief.stolenItem.activeSelf));
        Assert.False(walking.CarryItem.activeSelf);
        Assert.Equal(T.FREAKOUT, State(walking));
        // After 110 more frames each victim has its own thief as thiefTarget, and then must get
        // within 5 units of it.
        Engine.Step(110);
        Assert.Same(walkingThief.gameObject, walking.thiefTarget);
        Assert.Same(standingThief.gameObject, standing.thiefTarget);
        Assert.True(StepUntil(() => Distance(walking, walkingThief) < 5f && Distance(standing, standingThief) < 5f));
    }

    /// <summary>A thief at (x, 0) after the victim's purse, who then runs off to (x, -10).</summary>
    static PrisonerBehaviour Thief (PrisonerBehaviour victim, float x) {
        // The victim gets its own Point component, apart from its path points, set to SNACHPURSE,
        // plus a purse child as the item to be taken.
        victim.gameObject.AddComponent<Point>().PlayAnimation = Point.Anim.SNACHPURSE;
        victim.CarryItem = Level.Make("Purse", victim.transform);
        PrisonerBehaviour thief = Person("Thief", x, 0, At(x, 1, 100f));
        thief.gameObject.AddComponent<Point>();
        thief.isThief = true;
        thief.speedOffsetPlayer = 3f;
        thief.enemyTarget = victim.transform;
        thief.AttackAfterTime = 0.5f;
        // The thief's PanicPoint lies 10 units behind its start and is reached at a run.
        thief.PanicPoint = At(x, -10, 1000f, Point.Anim.NONE, T.MALERUN);
        thief.stolenItem = Level.Make("Stolen purse", thief.transform);
        // The stolen purse stays hidden until the snatch, which the test detects by its becoming
        // active.
        thief.stolenItem.SetActive(false);
        return thief;
    }

    [Fact]
    public void AChaserRunsAtItsTargetAndKillsItInReach () {
        // The prey idles near z 10 while the chaser, with no path, runs at it from the origin.
        PrisonerBehaviour prey = Person("Prey", 0, 10, At(0, 10.5f, 100f));
        PrisonerBehaviour chaser = Person("Chaser", 0, 0);
        chaser.isChasingEnemy = true;
        chaser.chaseTarget = prey.gameObject;
        Spawn(prey, chaser);
        Engine.Step(2);

        Assert.Equal(T.RUNNING, State(chaser));
        // The prey's hp falling to 0 marks the kill, after which the chaser must be stabbing and
        // within 5 units.
        Assert.True(StepUntil(() => prey.GetComponent<DamageManager>().hp == 0));
        Assert.Equal(T.STABBING, State(chaser));
        Assert.InRange(Distance(chaser, prey), 0f, 5f);
    }

    [Fact]
    public void ACarrierHandsItsItemToTheReceiverAndWalksOnTwoSecondsLater () {
        // The receiver starts at x 10, away from the carrier's path along x 0, and its trigger
        // reaches only 1 unit. So nothing is handed over until it is moved onto the carrier.
        GameObject receiver = Level.Make("Receiver", null, new Vector3(10, 0, 0));
        receiver.tag = "CarryItemReceiver";
        Collider trigger = receiver.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 1f;
        GameObject receivedBox = Level.Make("Received box", receiver.transform);
        receivedBox.SetActive(false);
        PrisonerBehaviour carrier = Person("Carrier", 0, 0, At(0, 10, 100f), At(0, 30, 100f));
        carrier.CarryItem = Level.Make("Box", carrier.transform);
        carrier.CarryItem.AddComponent<ManageCarryItem>().item = receivedBox;
        Spawn(carrier);
        Assert.True(StepUntil(() => State(carrier) == (T)1));
        // Putting the receiver on the carrier brings the trigger into reach. Within two frames the
        // box passes over and the carrier shakes hands.
        receiver.transform.position = carrier.transform.position;

        Assert.True(StepUntil(() => State(carrier) == T.HandShake, 2));
        Assert.True(receivedBox.activeSelf);
        Assert.False(carrier.CarryItem.activeSelf);
        // The handshake lasts at least 95 frames and gives way to walking within 10 more.
        Engine.Step(95);
        Assert.Equal(T.HandShake, State(carrier));
        Assert.True(StepUntil(() => State(carrier) == T.WALKING, 10));
    }

    [Fact]
    public void ABombPlanterSetsTheBombFourSecondsIntoPlanting () {
        PrisonerBehaviour planter = Person("Planter", 0, 0, At(0, 1, 100f, Point.Anim.BOMBPLANT));
        planter.isBombPlanter = true;
        planter.BombGO = Level.Make("Bomb");
        planter.BombGO.SetActive(false);
        Spawn(planter);

        // Counting from the first planting frame, the bomb is still hidden after 195 frames and
        // shown after 205.
        Assert.True(StepUntil(() => State(planter) == T.BOMBPLANT));
        Engine.Step(195);
        Assert.False(planter.BombGO.activeSelf);
        Engine.Step(10);
        Assert.True(planter.BombGO.activeSelf);
    }

    [Fact]
    public void ARiderGoesToTheRideStoppingPointWhenTheRideArrives () {
        PrisonerBehaviour rider = Person("Rider", 0, 0, At(0, 1, 100f));
        rider.RideStoppingPoint = At(20, 0, 100f);
        Spawn(rider);
        Engine.Step(5);

        // After GoTowardsRide, the rider must come within 0.01 of the stopping point, 20 units
        // away, inside 1600 frames.
        rider.GoTowardsRide();
        Assert.True(StepUntil(() => Distance(rider, rider.RideStoppingPoint) < 0.01f, 1600));
    }

    [Fact]
    public void AGiverShakesHandsThenWalksOn () {
        PrisonerBehaviour giver = Person("Giver", 0, 0, At(0, 1, 100f), At(0, 20, 100f));
        Spawn(giver);
        Engine.Step(5);

        // The handshake is under way 45 frames after InvokeGiverBehavior and gives way to walking
        // within 160 more.
        giver.InvokeGiverBehavior();
        Engine.Step(45);
        Assert.Equal(T.HandShake, State(giver));
        Assert.True(StepUntil(() => State(giver) == T.WALKING, 160));
    }

    [Fact]
    public void AKillerCarryingABodyDropsItWhenKilled () {
        PrisonerBehaviour killer = Person("Killer", 0, 0, At(0, 1, 100f));
        killer.isKillerWithBody = true;
        // The carried body sits one unit above the killer and has its own Body child with an
        // animator. That animator is read directly, because State reads only the killer's direct
        // child.
        killer.deadBody = Level.Make("Carried body", killer.transform, new Vector3(0, 1, 0));
        Animator bodyAnimator = Level.Make("Body", killer.deadBody.transform).AddComponent<Animator>();
        Spawn(killer);
        Engine.Step(2);

        // Killing the killer unparents the body and plays its fall, and the killer itself ends
        // dead.
        Game.Kill(killer.gameObject);
        Assert.Null(killer.deadBody.transform.parent);
        Assert.Equal(T.FALLDEADBODY, (T)bodyAnimator.GetInteger("State"));
        Assert.Equal(T.DEAD, State(killer));
    }

    [Fact]
    public void ALivingEnemyInFrontOfTheCameraGetsAnIndicatorHeldNearTheScreensCentre () {
        // The far one is off to the side, the civilian is in front and the third is behind. Only
        // the far one may draw, since the later checks show the civilian needs
        // showCivilianIndicator and the one behind never draws.
        PrisonerBehaviour farOff = Person("Far off", 500, 10, At(500, 10, 100f));
        PrisonerBehaviour civilian = Person("Civilian", 0, 20, At(0, 20, 100f));
        civilian.GetComponent<DamageManager>().isCivilian = true;
        PrisonerBehaviour behind = Person("Behind", 0, -20, At(0, -20, 100f));
        Spawn(farOff, civilian, behind);
        Engine.Step(2);

        Rect icon = Assert.Single(GUI.draws);
        float fromCentreX = icon.x + icon.width / 2f - Screen.width / 2f, fromCentreY = icon.y + icon.height / 2f - Screen.height / 2f;
        // The icon's centre lies 180 to 187.6 pixels from the screen's centre, so the far person's
        // indicator is held on a ring around the centre.
        Assert.InRange(Math.Sqrt(fromCentreX * fromCentreX + fromCentreY * fromCentreY), 180.0, 187.6);
        // The civilian flag adds a second draw. Killing both indicated people removes every draw.
        civilian.showCivilianIndicator = true;
        Engine.Step();
        Assert.Equal(2, GUI.draws.Count);
        Game.Kill(farOff.gameObject);
        Game.Kill(civilian.gameObject);
        Engine.Step();
        Assert.Empty(GUI.draws);
    }

    [Fact]
    public void AShooterStopsOnceItsTargetIsDeadAndADeadShooterDealsNoDamage () {
        PrisonerBehaviour target = Person("Target", 0, 20, At(0, 20.5f, 100f));
        PrisonerBehaviour guard = Person("Guard", 5, 20), deadGuard = Person("Dead guard", -5, 20);
        // Both guards stand with no path and shoot from the first shot on. The live guard aims at
        // the target person rather than the player.
        guard.IsVehicleEnemy = guard.canShoot = deadGuard.IsVehicleEnemy = deadGuard.canShoot = true;
        guard.ShootingTarget = target.transform;
        guard.shootDamage = 50f;
        Spawn(target, guard, deadGuard);
        Engine.Step(2);

        level.hud.OnFire();
        // The second guard dies right after the shot and still reports isShooting, yet the
        // player's health must not drop. The live guard drops both flags once its target's hp
        // reaches 0.
        Game.Kill(deadGuard.gameObject);
        float health = level.player.playerCurrentHealth;
        Assert.True(StepUntil(() => target.GetComponent<DamageManager>().hp == 0, 500));
        Assert.False(guard.isShooting || guard.canShoot);
        Assert.True(deadGuard.isShooting);
        Assert.Equal(health, level.player.playerCurrentHealth);
    }

    [Fact]
    public void AThiefIgnoresThePlayersShotUntilItHasSnatched () {
        PrisonerBehaviour thief = Person("Thief", 0, 0, At(0, 1, 100f));
        thief.isThief = true;
        thief.PanicPoint = At(0, -30, 1000f);
        Spawn(thief);
        Engine.Step(2);

        // Before snatching, the thief does not panic at the player's shot.
        level.hud.OnFire();
        Assert.False(thief.panic);
    }

    [Fact]
    public void SneakingAndSittingChangeTheCapsuleAndTheAgentForOneLegOnly () {
        // The first leg is taken sneaking and ends in a short sit. The second leg is a plain walk.
        PrisonerBehaviour sneaker = Person("Sneaker", 0, 0, At(0, 10, 1f, Point.Anim.SIT, T.SNEAK), At(0, 25, 100f));
        sneaker.AdjustOffsetWhileSitting = true;
        sneaker.offsetValue = -0.5f;
        CapsuleCollider capsule = sneaker.GetComponent<CapsuleCollider>();
        NavMeshAgent agent = sneaker.GetComponent<NavMeshAgent>();
        Spawn(sneaker);
        Engine.Step(2);

        // Sneaking narrows the capsule and sitting lowers the agent by offsetValue. The next leg
        // puts the radius, centre and offset back.
        Assert.Equal(T.SNEAK, State(sneaker));
        Assert.Equal(0.3f, capsule.radius);
        Assert.True(StepUntil(() => State(sneaker) == T.SITTING));
        Assert.Equal(-0.5f, agent.baseOffset);
        Assert.True(StepUntil(() => State(sneaker) == T.WALKING, 200));
        Assert.Equal(0.5f, capsule.radius);
        Assert.Equal(0f, capsule.center.z);
        Assert.Equal(0f, agent.baseOffset);
    }

    [Fact]
    public void TheDeadStopWhereTheyFall () {
        PrisonerBehaviour walker = Person("Walker", 0, 0, At(0, 20, 1f));
        PrisonerBehaviour runner = Person("Runner", 10, 10, At(10, 11, 100f));
        runner.PanicPoint = At(-20, 10, 1000f);
        runner.gameObject.AddComponent<UsePanicPath>().panicPath = new[] { At(20, 10, 0f), At(20, 0, 0f) };
        Spawn(walker, runner);
        // The walker walks for 50 frames before the shot, then the runner flees for 50 more, so
        // both die while moving.
        Engine.Step(50);
        level.hud.OnFire();
        Engine.Step(50);
        Game.Kill(walker.gameObject);
        Game.Kill(runner.gameObject);
        // Positions are taken after the kills, and 100 frames later neither person has moved.
        Vector3 fellAt = walker.transform.position, runnerFellAt = runner.transform.position;
        Engine.Step(100);
        Assert.Equal(fellAt, walker.transform.position);
        Assert.Equal(runnerFellAt, runner.transform.position);
        Assert.Equal(T.DEAD, State(walker));
        Assert.Equal(T.DEAD, State(runner));
    }
}
