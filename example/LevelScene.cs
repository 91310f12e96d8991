// The level, built for "Level01" and for "Pellera": floor, a wall to run along, fog, a moving
// platform, a spider, a drone, a target, the player with camera and sword, the enemy counter, the
// spawn point with death and victory panels, the pause menu with its options, post-processing
// volumes and eagle vision. The player starts facing +z; the wall is on the right, the target and
// the drone on the left, the spider ahead, the platform behind and the fog behind on the left.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UnityEngine.VFX;

/// <summary>
/// Builds one level entirely in code. Each object is made with Scenes.Make, given its components
/// and wired field by field, and then the level's UI words and status line are handed to Scenes.
/// The handlers and the status closure run later, from Program's input loop, so the built objects
/// are kept in static fields and in locals those closures capture. Fields are set either by plain
/// assignment or by name through Scenes.Set. If Scenes.Set cannot find a name, GetField returns
/// null and the call throws.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// Each constant serves twice: as an object's layer and as a bit shift for masks, so Ground 8
    /// gives 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int Target = 3, Player = 6, Wall = 7, Ground = 8, Spider = 9, Fog = 10, Drone = 11;

    /// <summary>
    /// Build assigns every one of these anew, so after Retry loads "Pellera" they point at that
    /// build's objects, and the handlers and status read those.
    /// </summary>
    public static GameObject player, spider, drone, target, platform, deathUI, victory, pauseMenu;
    public static PlayerMovement movement;
    public static PlayerActions actions;
    public static CameraController look;
    public static EnemyCount enemyCount;
    public static SpawnController spawner;
    public static InputController options;

    public static void Build()
    {
        // The floor is 1 thick around y -0.5, so its top is y 0, the height the player's feet and
        // the platform's top are set against.
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), Ground);
        // The wall spans x 2 to 3, y 0 to 4 and z -2 to 8.
        Box("Wall", new Vector3(2.5f, 2, 3), new Vector3(1, 4, 10), Wall);
        // As a trigger, the fog box (x -10 to -6, z -8 to -4) lets the player walk in; movement
        // gets its layer as fogMask below.
        Box("Fog", new Vector3(-8, 0.25f, -6), new Vector3(4, 0.5f, 4), Fog).isTrigger = true;
        target = Box("Target", new Vector3(-3, 1, 2.5f), Vector3.one, Target).gameObject;
        // At y 1.75 the spawn puts the feet, which are 1.75 below the player's position, on the
        // floor's top.
        GameObject spawn = Scenes.Make("Spawn", new Vector3(0, 1.75f, 0));

        GameObject hud = new GameObject("HUD");
        Animator hudAnimator = hud.AddComponent<Animator>();
        enemyCount = hud.AddComponent<EnemyCount>();
        enemyCount.maxValue = 2;
        enemyCount.textValue = Scenes.Make("EnemiesText", Vector3.zero, hud).AddComponent<TMP_Text>();
        // One object is both the static victory and EnemyCount's victoryObject, so the status
        // line's victory flag reads the object EnemyCount was given.
        victory = enemyCount.victoryObject = Scenes.Make("Victory", Vector3.zero, hud);
        victory.SetActive(false);
        deathUI = Scenes.Make("DeathUI", Vector3.zero, hud);
        deathUI.SetActive(false);

        // The player: a body 2 high whose feet are 1.75 below its position.
        player = Scenes.Make("Player", spawn.transform.position, null, Player);
        // With the body 2 high, a center of -0.75 spans -1.75 to 0.25 around the position: feet
        // 1.75 below, top 0.25 above.
        player.AddComponent<CharacterController>().center = new Vector3(0, -0.75f, 0);
        Animator playerAnimator = player.AddComponent<Animator>();
        movement = player.AddComponent<PlayerMovement>();
        actions = player.AddComponent<PlayerActions>();
        PlayerWallRun wallRun = player.AddComponent<PlayerWallRun>();

        spawner = new GameObject("GameManager").AddComponent<SpawnController>();
        spawner.spawn = spawn;
        spawner.player = player;
        spawner.deathUI = deathUI;
        spawner.playerAnimator = playerAnimator;

        movement.runSpeed = 16;
        // GroundCheck sits at -0.4; 1.45 further down is -1.85, which is 0.1 under the feet at
        // -1.75.
        Scenes.Set(movement, "groundCheck", Scenes.Make("GroundCheck", new Vector3(0, -0.4f, 0), player).transform);
        Scenes.Set(movement, "groundDistance", 1.45f);
        // The casts matter: Scenes.Set hands the boxed value to FieldInfo.SetValue, which runs no
        // implicit conversion, so the value's type must be the field's own. The same holds for
        // 1.45f above and the 8f-style floats below.
        Scenes.Set(movement, "groundMask", (LayerMask)(1 << Ground));
        Scenes.Set(movement, "fogMask", (LayerMask)(1 << Fog));
        movement.playerWallRun = wallRun;
        movement.playerAnimator = playerAnimator;
        movement.spawnController = spawner;
        // Each Sound call adds a separate AudioSource to the player, so the jump and footstep
        // clips play on their own sources.
        movement.jumpAudio = Sound(player);
        movement._footStepSource = Sound(player);
        movement._stepDistance = 2;

        // The head is what the wall run tilts; the camera rests 0.15 above it.
        GameObject head = Scenes.Make("Head", Vector3.zero, player);
        GameObject cameraObject = Scenes.Make("Camera", new Vector3(0, 0.15f, 0), head);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<UniversalAdditionalCameraData>();
        look = cameraObject.AddComponent<CameraController>();
        Scenes.Set(look, "playerTransform", player.transform);
        Scenes.Set(look, "playerMovement", movement);

        GameObject normalVolume = new GameObject("PostProcess"), eagleVolume = new GameObject("EagleVolume");
        VolumeProfile profile = new VolumeProfile();
        profile.Add<LensDistortion>();
        profile.Add<ChromaticAberration>();
        // This profile holds the lens distortion and chromatic aberration; actions.volume below
        // fetches this same Volume back with GetComponent.
        normalVolume.AddComponent<Volume>().sharedProfile = profile;
        eagleVolume.AddComponent<Volume>().sharedProfile = new VolumeProfile();
        eagleVolume.SetActive(false);
        EagleVIsion eagle = cameraObject.AddComponent<EagleVIsion>();
        eagle.mainCamera = camera;
        eagle.postProcessVolumes = new[] { normalVolume, eagleVolume };
        eagle.eagleSlider = Scenes.Make("EagleSlider", Vector3.zero, hud).AddComponent<Slider>();
        eagle.slowTimeAudio = Sound(cameraObject);
        eagle.audioMixer = Scenes.mixer;

        // A plain assignment needs no cast, because the compiler converts the int where the
        // field's type allows it, which Scenes.Set does not.
        wallRun.wallMask = 1 << Wall;
        wallRun.playerMovement = movement;
        wallRun.cameraController = look;
        wallRun.maxWallRunSpeed = 15;
        wallRun.maxWallRunCameraTilt = 15;
        wallRun.player = player.transform;
        // playerCam is the head, not the camera, so tilting the head carries along the camera
        // resting on it.
        wallRun.playerCam = head.transform;
        wallRun.playerAnimator = playerAnimator;
        // The raycast origins sit 0.4 to each side; at the spawn, facing +z, the right one is 1.6
        // from the wall's face at x 2.
        wallRun.leftRaycastOrigin = Scenes.Make("LeftRaycast", new Vector3(-0.4f, 0, 0), player);
        wallRun.rightRaycastOrigin = Scenes.Make("RightRaycast", new Vector3(0.4f, 0, 0), player);

        pauseMenu = new GameObject("PauseMenu");
        options = pauseMenu.AddComponent<InputController>();
        options.cameraController = look;
        options.axeYToggle = Scenes.Make("InvertY", Vector3.zero, pauseMenu).AddComponent<Toggle>();
        options.typeOfScreenToggle = Scenes.Make("Fullscreen", Vector3.zero, pauseMenu).AddComponent<Toggle>();
        // Program has already set the screen to fullscreen before the menu loads, so the toggle
        // starts on to match.
        options.typeOfScreenToggle.isOn = true;
        options.slider = Scenes.Make("Sensitivity", Vector3.zero, pauseMenu).AddComponent<Slider>();
        options._resolutionDropdown = Scenes.Make("Resolution", Vector3.zero, pauseMenu).AddComponent<TMP_Dropdown>();

        actions.attackCooldown = 0.5f;
        actions.dashPower = 10;
        actions.playerAnimator = playerAnimator;
        actions.playerMovement = movement;
        actions.slashParticle = Particle("Slash", player);
        actions.slashEffect = player.AddComponent<VisualEffect>();
        actions.volume = normalVolume.GetComponent<Volume>();
        actions.lensCurve = new AnimationCurve();
        actions.frontDashParticle = Particle("FrontDash", player);
        actions.leftDashParticle = Particle("LeftDash", player);
        actions.rightDashparticle = Particle("RightDash", player);
        actions.menu = pauseMenu;
        actions.UIAnimator = hudAnimator;
        actions.audioMixer = Scenes.mixer;
        actions.dashAudio = Sound(player);
        actions.attackPreparation = Sound(player);
        actions.attackSwing = Sound(player);
        actions.slowTimeAudio = Sound(player);
        actions.menu1 = Sound(pauseMenu);
        actions.menu2 = Sound(pauseMenu);
        actions.enemyCount = enemyCount;
        actions.victoryPanel = victory;

        // The sword's box reaches from 0.5 to 2.5 ahead of the player, from the floor to head height.
        GameObject swordObject = Scenes.Make("Sword", new Vector3(0, -0.75f, 1.5f), player);
        BoxCollider blade = swordObject.AddComponent<BoxCollider>();
        // The 1.5 width spans x -0.75 to 0.75 around the player's center.
        blade.size = new Vector3(1.5f, 2, 2);
        blade.isTrigger = true;
        SwordHit sword = swordObject.AddComponent<SwordHit>();
        // Target, Spider and Drone layers: 8 + 512 + 2048 = 2568.
        sword.layerMask = (1 << Target) | (1 << Spider) | (1 << Drone);
        sword.swordCollider = blade;
        sword.playerActions = sword.playerAction = actions;
        sword.hitSpark = Particle("HitSpark", swordObject);
        sword.enemyFadeMaterial = new Material();
        sword.fade = new Shader { name = "Fade" };
        sword.enemyCount = enemyCount;
        sword.enemyDeathSound = Sound(swordObject);
        sword.swordHit = Sound(swordObject);

        // The shell below, centered 0.3 up and 0.6 high, spans 0.05 to 0.65 in world height. The
        // spider starts about 14.1 from the spawn, beyond its followDistance of 8.
        spider = Scenes.Make("Spider", new Vector3(0, 0.05f, 14), null, Spider);
        BoxCollider shell = spider.AddComponent<BoxCollider>();
        shell.center = new Vector3(0, 0.3f, 0);
        shell.size = new Vector3(1, 0.6f, 1);
        spider.AddComponent<Rigidbody>();
        spider.AddComponent<SpiderMovement>();
        AIStateMachine spiderBrain = spider.AddComponent<AIStateMachine>();
        Scenes.Set(spiderBrain, "target", player.transform);
        Scenes.Set(spiderBrain, "followDistance", 8f);
        Scenes.Set(spiderBrain, "stopDistance", 2.5f);
        GroundedAim aim = spider.AddComponent<GroundedAim>();
        // Ground also covers PlatformTop, which is given that layer below.
        aim.mask = 1 << Ground;
        aim.isHorizontal = true;
        BodyPosition bodyPosition = spider.AddComponent<BodyPosition>();
        bodyPosition.mask = 1 << Ground;
        bodyPosition.body = Scenes.Make("Body", new Vector3(0, 0.3f, 0), spider);
        bodyPosition.body.AddComponent<SkinnedMeshRenderer>();
        Particle("Blood", spider);

        // The drone wakes within 3, where the sword reaches it: strike first or be shot.
        drone = Scenes.Make("Drone", new Vector3(-6, 1.75f, 8), null, Drone);
        drone.AddComponent<BoxCollider>();
        Animator droneAnimator = drone.AddComponent<Animator>();
        DroneAIStateMachine droneBrain = drone.AddComponent<DroneAIStateMachine>();
        Scenes.Set(droneBrain, "target", player.transform);
        Scenes.Set(droneBrain, "activateDistance", 3f);
        Scenes.Set(droneBrain, "stopDistance", 1f);
        // The chained assignment gives the brain and the local variable the same DroneMovement,
        // whose enabled flag the status line checks.
        DroneMovement droneMovement = droneBrain.droneMovement = drone.AddComponent<DroneMovement>();
        droneMovement.droneAnimator = droneAnimator;
        droneMovement.target = player;
        droneMovement.drone = drone;
        droneMovement.shotCD = 1;
        droneMovement.shotAudio = Sound(drone);
        drone.AddComponent<AnimContr>();
        Particle("Explosion", drone);
        droneMovement.shotParticle = Particle("Shot", drone);
        droneMovement.shotParticle.gameObject.AddComponent<ShotParticleCollision>().spawnController = spawner;
        for (int i = 0; i < 4; i++)
        {
            Scenes.Make("Mesh" + i, Vector3.zero, drone).AddComponent<SkinnedMeshRenderer>();
        }

        // The platform's top is flush with the floor; its Rigidbody carries it slowly backward.
        platform = Scenes.Make("Platform", new Vector3(0, 0, -6));
        BoxCollider rideZone = platform.AddComponent<BoxCollider>();
        rideZone.isTrigger = true;
        rideZone.center = new Vector3(0, 1, 0);
        rideZone.size = new Vector3(3, 2, 3);
        Box("PlatformTop", new Vector3(0, -0.25f, 0), new Vector3(3, 0.5f, 3), Ground, platform);
        platform.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -0.5f);
        PlatfromAttach attach = platform.AddComponent<PlatfromAttach>();
        // The status line counts the player as riding only while the player's parent is the
        // platform.
        Scenes.Set(attach, "player", player);
        Scenes.Set(attach, "playerMovement", movement);

        // Each handler sets the control's value first and then calls the options method, so the
        // method sees the new value as if the player had changed it. A word with no value, or one
        // float.Parse cannot read, throws out of Program.Step, which does not catch it.
        Scenes.ui["sensitivity"] = value =>
        {
            options.slider.value = Scenes.Number(value);
            options.Sensibility();
        };
        Scenes.ui["invertY"] = value =>
        {
            // Any value other than "on", including a word with no value, turns the toggle off.
            options.axeYToggle.isOn = value == "on";
            options.InverseY();
        };
        Scenes.ui["fullscreen"] = value =>
        {
            options.typeOfScreenToggle.isOn = value == "on";
            options.TypeScreenPref();
        };
        Scenes.ui["resolution"] = value =>
        {
            // The cast drops the fraction, so "2.7" gives 2.
            options._resolutionDropdown.value = (int)Scenes.Number(value);
            options.SetResolution(options._resolutionDropdown.value);
        };
        Scenes.ui["ReturnToMenu"] = _ => spawner.ReturnToMenu();

        // The closure also captures Build's locals, so on every status line it reads this build's
        // animator, wall run, eagle vision and spider brain.
        Scenes.status = () =>
        {
            Vector3 forward = player.transform.forward;
            // Run is checked before walk, so when both are true the status reads run.
            string motion = playerAnimator.GetBool("_run") ? "run" : playerAnimator.GetBool("_walk") ? "walk" : "idle";
            // A disabled DroneMovement reads destroyed whatever the animator's Attack says.
            string droneState = !droneMovement.enabled ? "destroyed" : droneAnimator.GetBool("Attack") ? "attack" : "idle";
            // Yaw is atan2(x, z) in degrees: forward (0, 0, 1) gives 0, and (1, 0, 0), toward the
            // wall, gives 90.
            return $"player={player.transform.position} yaw={Math.Atan2(forward.x, forward.z) * 180 / Math.PI:F0} pitch={look.xRotation:F0} move={motion} "
                + $"wallrun={On(wallRun.isWallRunning)} tilt={wallRun.wallRunCameraTilt:F1} riding={On(player.transform.parent == platform.transform)} "
                + $"attack={On(actions.isAttacking)} dash={On(actions.isDashing)} enemies=\"{enemyCount.textValue.text}\" spider={spider.transform.position}{(spiderBrain.enabled ? "" : " slain")} drone={droneState} "
                + $"eagle={On(eagle.EagleVisionIsActive)} {eagle.eagleVisionTimer:F1} lowpass={Scenes.Mixer("MusicLowpass")} pause={On(actions.menuIsOpen)} dead={On(deathUI.activeSelf)} victory={On(victory.activeSelf)} "
                + $"sensitivity={look.sensibility} invertY={On(look.inverseY)} fullscreen={On(Screen.fullScreen)} screen={Screen.width}x{Screen.height}";
        };
    }

    private static string On(bool value) => value ? "on" : "off";

    /// <summary>
    /// The center becomes the object's local position, under parent or at the root, so the
    /// collider's own center stays at zero.
    /// </summary>
    private static BoxCollider Box(string name, Vector3 center, Vector3 size, int layer, GameObject parent = null)
    {
        BoxCollider box = Scenes.Make(name, center, parent, layer).AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    private static AudioSource Sound(GameObject owner) => owner.AddComponent<AudioSource>();

    private static ParticleSystem Particle(string name, GameObject parent) => Scenes.Make(name, Vector3.zero, parent).AddComponent<ParticleSystem>();
}
