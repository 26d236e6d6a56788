/*
 * Plays an offline user through simulated keys and mouse deltas. Each test steps the engine frame
 * by frame and asserts on the user's transform, animator parameters, camera rig and input cache.
 * The constructor starts a fresh offline user for every test, because xUnit creates a new class
 * instance per test method.
 */
using IxvaVo;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class PlayTests : Frames
    {
        readonly GlobalUser user;

        public PlayTests() { user = StartOffline(); }

        /// <summary>
        /// Measures how far one press carries the user. It sets shift to the run flag, calls
        /// Hold(key, 60), releases shift, and runs 300 more frames so that drift after release is
        /// counted. It returns the straight-line distance from the start.
        /// </summary>
        float Distance(KeyCode key, bool run)
        {
            Vector3 start = user.transform.position;
            Input.SetKey(KeyCode.LeftShift, run);
            Hold(key, 60);
            Input.SetKey(KeyCode.LeftShift, false);
            EngineHost.RunFrames(300);
            return Vector3.Distance(start, user.transform.position);
        }

        [Fact]
        public void Free_movement_moves_and_turns_relative_to_the_camera_runs_with_shift_and_drives_the_animator()
        {
            // Shift with no direction key must leave the user near (2, 0, 3).
            Hold(KeyCode.LeftShift, 60);
            Near(new Vector3(2, 0, 3), user.transform.position);

            Input.SetKey(KeyCode.W, true);
            EngineHost.RunFrames(30);
            Assert.True(user.animator.GetFloat(user.hashIDs.freeLocomotion_State_MovementSpeed_Float) > 0);
            Input.SetKey(KeyCode.W, false);
            EngineHost.RunFrames(300);
            // After release and 300 settling frames, the user must have moved forward along +z
            // past its starting z of 3.
            Assert.True(user.transform.position.z > 3);
            float walked = Distance(KeyCode.W, false), ran = Distance(KeyCode.W, true);
            // Running must cover more than three times the walking distance; both values are shown
            // if the check fails.
            Assert.True(ran > 3 * walked, ran + " " + walked);

            // A single frame of horizontal mouse delta 90 turns the view. Holding W afterwards
            // must turn the character to yaw 90, compared after rounding to whole degrees, and
            // move it along +x.
            Input.SetMouseDelta(new Vector2(90, 0));
            EngineHost.RunFrame();
            Input.SetMouseDelta(Vector2.zero);
            Vector3 before = user.transform.position;
            Hold(KeyCode.W, 120);
            Assert.Equal(90f, user.transform.eulerAngles.y, 0);
            Assert.True(user.transform.position.x - before.x > 0.3f);
        }

        [Fact]
        public void Camera_follows_orbits_with_a_clamped_pitch_pulls_the_view_out_and_follows_the_locked_orbit()
        {
            NetworkCamera rig = user._NetworkCamera;
            Hold(KeyCode.W, 60);
            // After walking, the rig sits one unit above the user's position.
            Near(user.transform.position + Vector3.up, rig.transform.position);

            Input.SetMouseDelta(new Vector2(10, 5));
            EngineHost.RunFrames(30);
            Input.SetMouseDelta(Vector2.zero);
            EngineHost.RunFrame();
            // Euler x 310 equals -50 degrees. The pitch is expected to stop there despite 30
            // frames of upward input, while yaw reaches 300.
            Near(new Vector3(310, 300, 0), rig.transform.eulerAngles);

            Transform view = rig._User_CharacterController_Camera_View_Collider.transform;
            // The view collider is pushed in to 2 units. Within 120 frames it must be back out at
            // distance 4, checked to two decimals.
            view.localPosition = new Vector3(0, 0, -2);
            EngineHost.RunFrames(120);
            Assert.Equal(4f, view.localPosition.magnitude, 2);

            // In the locked orbit state the rig moves toward a point 0.4 behind and 0.1 above the
            // look target. Its distance to that point must shrink over 60 frames, and its angles
            // must leave the free-orbit values.
            rig.camera_Orbit_State = NetworkCamera.CamStateEnum.inInLockedOrb;
            Transform target = user.transform.Find("cameraLookTarget");
            Vector3 wanted = target.position + user.transform.forward * -0.4f + user.transform.up * 0.1f;
            float far = Vector3.Distance(rig.transform.position, wanted);
            EngineHost.RunFrames(60);
            Assert.True(Vector3.Distance(rig.transform.position, wanted) < far);
            Assert.NotEqual(new Vector3(310, 300, 0), rig.transform.eulerAngles);
        }

        [Fact]
        public void Camera_orbits_only_once_it_has_caught_up_with_its_target_and_the_character_falls_off_a_ledge()
        {
            // 200 fps holds for this test only. finally restores 60, so later tests see that rate
            // even when an assertion fails.
            EngineHost.FrameRate = 200;
            try
            {
                // The user starts 2 units up. After 300 frames its y must lie in [-0.5, 0], so it
                // has fallen.
                user.transform.position = new Vector3(20, 2, 30);
                Input.SetMouseDelta(new Vector2(10, 0));
                EngineHost.RunFrame();
                // On the first frame the pivot's xInput stays 0 despite the mouse delta. It must
                // only turn positive once the camera has caught up with its target.
                Assert.Equal(0f, user._NetworkCamera._CharacterController_Camera_Pivot.xInput);
                EngineHost.RunFrames(300);
                Assert.InRange(user.transform.position.y, -0.5f, 0f);
                Assert.True(user._NetworkCamera._CharacterController_Camera_Pivot.xInput > 0);
            }
            finally { EngineHost.FrameRate = 60; }
        }

        [Fact]
        public void Aim_tilts_with_left_control_and_the_mouse_by_the_identity_sensitivity()
        {
            // One frame of upward delta 5 with left control tilts the aim to euler x 350, which is
            // -10 degrees, and sets AimAngle to -220. Releasing control resets AimAngle to 0 but
            // leaves the aim's tilt unchanged.
            Input.SetKey(KeyCode.LeftControl, true);
            Input.SetMouseDelta(new Vector2(0, 5));
            EngineHost.RunFrame();
            Input.SetMouseDelta(Vector2.zero);
            Assert.Equal(350f, user._Aim.transform.eulerAngles.x, 2);
            Assert.Equal(-220f, user.animator.GetFloat("AimAngle"), 2);

            Input.SetKey(KeyCode.LeftControl, false);
            EngineHost.RunFrame();
            Assert.Equal(0f, user.animator.GetFloat("AimAngle"));
            Assert.Equal(350f, user._Aim.transform.eulerAngles.x, 2);
        }

        [Fact]
        public void Rage_sets_the_ability_flag_and_plays_the_rage_animation_for_its_cast_time()
        {
            Input.SetKey(KeyCode.Alpha1, true);
            EngineHost.RunFrame();
            // abilities[0] follows Alpha1: it is 1 while the key is down and 0 on the frame after
            // release. Animator layer 9 is the one expected to show Ability_Rage.
            Assert.Equal(1f, user.device_User_KeyBoard_Mouse_Input.inputCache.abilities[0]);
            Assert.True(user.animator.GetCurrentAnimatorStateInfo(9).IsName("Ability_Rage"));
            Assert.True(user._Barbarian_Class.rage.isCasting);
            Input.SetKey(KeyCode.Alpha1, false);
            EngineHost.RunFrame();
            Assert.Equal(0f, user.device_User_KeyBoard_Mouse_Input.inputCache.abilities[0]);

            // A press during the cast only logs the cooldown line. The rage state is still showing
            // 30 frames later and is back to New State 30 frames after that, when isCasting has
            // cleared.
            Hold(KeyCode.Alpha1, 1);
            Assert.Contains(Log, l => l.StartsWith("on cool down=>"));
            EngineHost.RunFrames(30);
            Assert.True(user.animator.GetCurrentAnimatorStateInfo(9).IsName("Ability_Rage"));
            EngineHost.RunFrames(30);
            Assert.True(user.animator.GetCurrentAnimatorStateInfo(9).IsName("New State"));
            Assert.False(user._Barbarian_Class.rage.isCasting);
        }

        [Fact]
        public void The_sent_input_carries_the_mouse_as_moved_and_clears_the_unarmored_defense_and_sprint_flags_after_a_press()
        {
            Input.SetMouseDelta(new Vector2(10, 5));
            Input.SetKey(KeyCode.Alpha2, true);
            Input.SetKey(KeyCode.Z, true);
            EngineHost.RunFrame();
            DratelinNet_UDP_GlobalUserInput_Packet sent = user.device_User_KeyBoard_Mouse_Input.inputCache;
            // The mouse delta (10, 5) is sent as given. Alpha2 and Z fill ability slots 1 and 3,
            // and all four slots must be 0 again one frame after release.
            Assert.Equal(new float[] { 10, 5 }, sent.Mouse);
            Assert.Equal(new float[] { 0, 1, 0, 1 }, sent.abilities);
            Input.SetKey(KeyCode.Alpha2, false);
            Input.SetKey(KeyCode.Z, false);
            EngineHost.RunFrame();
            Assert.Equal(new float[4], sent.abilities);
        }

        [Fact]
        public void A_fighter_jogs_strafes_and_raises_the_shield_in_combat()
        {
            // With the class set to Fighter, W, S and D must set Vertical and Horizontal to
            // exactly 1, -1 and 1. Releasing W returns Vertical to 0 on the next frame.
            user._Entity.IdentityData.Character.Identity.CLASS = GameClassName.Fighter;
            Vector3 start = user.transform.position;
            Input.SetKey(KeyCode.W, true);
            EngineHost.RunFrames(30);
            Assert.Equal(1f, user.animator.GetFloat("Vertical"));
            Input.SetKey(KeyCode.W, false);
            EngineHost.RunFrame();
            Assert.Equal(0f, user.animator.GetFloat("Vertical"));
            Assert.True(Vector3.Distance(start, user.transform.position) > 0.5f);

            Input.SetKey(KeyCode.S, true);
            EngineHost.RunFrames(2);
            Assert.Equal(-1f, user.animator.GetFloat("Vertical"));
            Input.SetKey(KeyCode.S, false);
            Input.SetKey(KeyCode.D, true);
            EngineHost.RunFrames(2);
            Assert.Equal(1f, user.animator.GetFloat("Horizontal"));
            Input.SetKey(KeyCode.D, false);

            // Right mouse raises the shield only while is_InCombat is set, and then it also sets
            // is_blocking. Out of combat the press leaves isShieldUp false.
            Hold(KeyCode.Mouse1, 1);
            Assert.False(user.animator.GetBool("isShieldUp"));
            user._Entity.IdentityData.User_Status.Combat_Status.is_InCombat = true;
            Input.SetKey(KeyCode.Mouse1, true);
            EngineHost.RunFrame();
            Assert.True(user.animator.GetBool("isShieldUp"));
            Assert.True(user._Entity.IdentityData.User_Status.Combat_Status.is_blocking);
            Input.SetKey(KeyCode.Mouse1, false);
            EngineHost.RunFrame();
            Assert.False(user.animator.GetBool("isShieldUp"));
        }

        [Fact]
        public void The_game_play_parameter_object_follows_its_entity()
        {
            Transform parameter = user._Entity.GamePlay_Parameter.transform;
            Assert.Equal("Offline_PlayerShadowPlayParameter", parameter.name);
            Assert.False(user.transform.position == parameter.position);
            // Unity's Vector3 == compares approximately, so this waits, within RunUntil's limit of
            // 3, until the parameter object has caught up with the user.
            RunUntil(() => user.transform.position == parameter.position, 3);
        }
    }
}
