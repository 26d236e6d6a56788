/*
 * Tests standalone behaviours one at a time. Each is created through Make, optionally configured
 * by a callback, then stepped frame by frame or called directly. The asserts pin down its numbers
 * at the engine's frame rate. Inspector writes private serialized fields by reflection, so values
 * a scene would otherwise provide can be supplied here.
 */
using System;
using System.IO;
using System.Reflection;
using EpicToonFX;
using IxvaVo;
using IxvaVo.Prototype;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class StandaloneBehaviourTests : Frames
    {
        // An inspector value the scene file sets on a private serialized field.
        static void Inspector(object component, string field, object value) =>
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

        [Fact]
        public void Drop_Rotation_turns_90_degrees_a_second_about_y()
        {
            var drop = Make<Drop_Rotation>("Drop");
            EngineHost.RunFrames(30);
            // 30 frames at 60 fps are half a second, so turning at 90 degrees a second gives 45.
            Assert.Equal(45f, drop.transform.eulerAngles.y, 2);
        }

        [Fact]
        public void Flight_moves_turns_rises_and_sinks()
        {
            var flight = Make<Flight>("Flyer", f => { f.gameObject.AddComponent<Animator>(); f.gameObject.AddComponent<CharacterController>(); });
            // W for 30 frames moves the flyer 5 units along z, which is 10 units a second at 60
            // fps. D then turns it to yaw 100.
            Hold(KeyCode.W, 30);
            Near(new Vector3(0, 0, 5), flight.transform.position);
            Hold(KeyCode.D, 30);
            Assert.Equal(100f, flight.transform.eulerAngles.y, 0);
            // Two frames of space set isFlying and lift the flyer to y 1.85. It sinks 0.5 to 1.35
            // over 10 frames and is back near the ground, y in [-0.05, 0], after 60 more.
            Hold(KeyCode.Space, 2);
            Assert.True(flight.GetComponent<Animator>().GetBool("isFlying"));
            Assert.Equal(1.85f, flight.transform.position.y, 3);
            EngineHost.RunFrames(10);
            Assert.Equal(1.35f, flight.transform.position.y, 3);
            EngineHost.RunFrames(60);
            Assert.InRange(flight.transform.position.y, -0.05f, 0f);
        }

        [Fact]
        public void FlightControllerManager_walks_on_the_ground_keeps_its_fall_in_the_air_and_climbs_with_space()
        {
            var flyer = Make<FlightControllerManager>("Flyer", f => f.gameObject.AddComponent<CharacterController>());
            Hold(KeyCode.W, 60);
            // 60 frames of W carry the flyer to z 6, which is 6 units a second at 60 fps, checked
            // to one decimal.
            Assert.Equal(6f, flyer.transform.position.z, 1);
            Hold(KeyCode.Space, 30);
            float y0 = flyer.transform.position.y;
            EngineHost.RunFrame();
            float y1 = flyer.transform.position.y;
            EngineHost.RunFrame();
            // After the climb the flyer is above 3 and still rising, but by less on each frame, so
            // the climb decelerates. 60 frames later it must be below y1.
            Assert.True(y0 > 3 && y1 > y0 && flyer.transform.position.y - y1 < y1 - y0);
            EngineHost.RunFrames(60);
            Assert.True(flyer.transform.position.y < y1);
        }

        [Fact]
        public void HeavyMovementAnimations_set_vertical_and_horizontal_relative_to_the_camera_and_raise_the_shield()
        {
            var camera = new GameObject("Camera").transform;
            // The camera's yaw of 90 is fed into the private cameraT. W must turn the character to
            // the same yaw, which shows that movement is relative to the camera.
            camera.eulerAngles = new Vector3(0, 90, 0);
            var heavy = Make<HeavyMovementAnimations>("Heavy", h => Inspector(h, "cameraT", camera));
            var animator = heavy.GetComponent<Animator>();
            Input.SetKey(KeyCode.W, true);
            EngineHost.RunFrames(120);
            Assert.Equal(1f, animator.GetFloat("Vertical"));
            Assert.Equal(90f, heavy.transform.eulerAngles.y, 0);
            Input.SetKey(KeyCode.W, false);
            Input.SetKey(KeyCode.S, true);
            EngineHost.RunFrames(2);
            Assert.Equal(-1f, animator.GetFloat("Vertical"));
            Input.SetKey(KeyCode.S, false);
            // One frame of A sets Horizontal to -1 and already clears Vertical to 0, so the value
            // left by S is not faded out.
            Input.SetKey(KeyCode.A, true);
            EngineHost.RunFrame();
            Assert.Equal(-1f, animator.GetFloat("Horizontal"));
            Assert.Equal(0f, animator.GetFloat("Vertical"));
            Input.SetKey(KeyCode.A, false);
            Input.SetKey(KeyCode.D, true);
            EngineHost.RunFrames(2);
            Assert.Equal(1f, animator.GetFloat("Horizontal"));
            Input.SetKey(KeyCode.D, false);

            Input.SetKey(KeyCode.Mouse1, true);
            EngineHost.RunFrame();
            Assert.True(animator.GetBool("isShieldUp"));
            Input.SetKey(KeyCode.Mouse1, false);
            EngineHost.RunFrame();
            Assert.False(animator.GetBool("isShieldUp"));
        }

        [Fact]
        public void MeshSwap_gives_this_object_a_copy_of_the_other_mesh_on_v()
        {
            var other = new GameObject("Other").AddComponent<MeshFilter>();
            other.sharedMesh = new Mesh { name = "Mesh 2" };
            var swap = Make<MeshSwap>("Swap", s => { s.gameObject.AddComponent<MeshFilter>(); s.objMesh = other.gameObject; });
            EngineHost.RunFrame();
            // Nothing is swapped on its own: after a frame the filter is still empty, and only the
            // V press fills it. The copy keeps the source's name but is a separate Mesh object.
            Assert.Null(swap.GetComponent<MeshFilter>().sharedMesh);
            Hold(KeyCode.V, 1);
            Mesh copy = swap.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal("Mesh 2", copy.name);
            Assert.NotSame(other.sharedMesh, copy);
        }

        [Fact]
        public void LerpingExample_moves_onto_its_pending_target_after_the_countdown()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(3, 0, 4);
            // RunAsynUpdates is switched on by reflection. The pending target becomes
            // targetedTranfrom only after more than 5 frames. The lerper must then arrive within a
            // limit of 1 and log the position with two decimals.
            var lerp = Make<LerpingExample>("Lerper", l => { Inspector(l, "RunAsynUpdates", true); l.pendingTransform = target; });
            EngineHost.RunFrames(5);
            Assert.Null(lerp.targetedTranfrom);
            RunUntil(() => lerp.targetedTranfrom != null, 10);
            RunUntil(() => lerp.transform.position == target.position, 1);
            Assert.Contains("Done Lerping(3.00, 0.00, 4.00)", Log);
        }

        [Fact]
        public void ETFX_light_fades_out_then_goes_the_pitch_is_randomized_and_rotation_runs_local_or_world()
        {
            // Intensity 2 has halved to 1 after 6 frames. By frame 13 the Light component is gone.
            var fade = Make<ETFXLightFade>("Light", f => f.gameObject.AddComponent<Light>().intensity = 2);
            EngineHost.RunFrames(6);
            Assert.Equal(1f, fade.GetComponent<Light>().intensity, 3);
            EngineHost.RunFrames(7);
            Assert.Null(fade.GetComponent<Light>());

            var pitch = Make<ETFXPitchRandomizer>("Sound", p => p.gameObject.AddComponent<AudioSource>());
            EngineHost.RunFrame();
            Assert.InRange(pitch.GetComponent<AudioSource>().pitch, 0.9f, 1.1f);

            // Both objects start pitched 90 on x and spin 90 degrees a second about y for 60
            // frames, which is one second. The local-space turn is multiplied after the existing
            // rotation and the world-space turn before it, as the two expected forward vectors
            // encode.
            var local = Make<ETFXRotation>("Local", r => { r.rotateVector = new Vector3(0, 90, 0); r.transform.eulerAngles = new Vector3(90, 0, 0); });
            var world = Make<ETFXRotation>("World", r => { r.rotateVector = new Vector3(0, 90, 0); r.transform.eulerAngles = new Vector3(90, 0, 0); r.rotateSpace = ETFXRotation.spaceEnum.World; });
            EngineHost.RunFrames(60);
            Near(Quaternion.Euler(90, 0, 0) * Quaternion.Euler(0, 90, 0) * Vector3.forward, local.transform.forward);
            Near(Quaternion.Euler(0, 90, 0) * Quaternion.Euler(90, 0, 0) * Vector3.forward, world.transform.forward);
        }

        [Fact]
        public void Dragging_moves_the_rect_by_the_scaled_delta_and_a_drop_takes_the_target_position()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
            // With scale factor 2 each OnDrag moves by half the delta, so two drags of (10, 20)
            // add up to (10, 20).
            canvas.scaleFactor = 2;
            var drag = Make<ExampleEventSystem>("Item", e => { e.gameObject.AddComponent<RectTransform>(); e.gameObject.AddComponent<CanvasGroup>(); Inspector(e, "canvas", canvas); });
            var group = drag.GetComponent<CanvasGroup>();
            var data = new PointerEventData(null) { delta = new Vector2(10, 20), pointerDrag = drag.gameObject };
            drag.OnBeginDrag(data);
            // During the drag the item is dimmed to 0.8 and stops blocking raycasts. Ending the
            // drag restores both.
            Assert.True(group.alpha == 0.8f && !group.blocksRaycasts);
            drag.OnDrag(data);
            drag.OnDrag(data);
            Assert.True(new Vector2(10, 20) == drag.GetComponent<RectTransform>().anchoredPosition);
            drag.OnEndDrag(data);
            Assert.True(group.alpha == 1f && group.blocksRaycasts);

            // OnDrop moves the object in data.pointerDrag onto the slot's anchored position (50,
            // 60).
            var slot = Make<OnDropHandler>("Slot", s => s.gameObject.AddComponent<RectTransform>().anchoredPosition = new Vector2(50, 60));
            slot.OnDrop(data);
            Assert.True(new Vector2(50, 60) == drag.GetComponent<RectTransform>().anchoredPosition);
        }

        [Fact]
        public void Offline_mouse_cursor_stays_free_at_start_and_escape_frees_and_locks_it()
        {
            // Cursor state is engine-wide, so it is reset before the cursor component starts.
            Cursor.lockState = CursorLockMode.None;
            Make<MouseCursor>("Cursor");
            EngineHost.RunFrame();
            Assert.Contains("GameMenu : OFFLINE", Log);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            // Two presses lock and hide the cursor; a third frees and shows it again.
            Hold(KeyCode.Escape, 1);
            Hold(KeyCode.Escape, 1);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(Cursor.visible);
            Hold(KeyCode.Escape, 1);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Cursor.visible);
        }

        [Fact]
        public void With_a_login_client_the_cursor_locks_the_camera_handler_turns_its_camera_off_and_the_login_cache_saves_fills_and_deletes()
        {
            // PlayerPrefs are pointed at a fresh temporary directory, so saved keys start empty.
            // The variable is cleared at the end.
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N")));
            Example.Scenes.Register("127.0.0.1", 9);
            // After the login scene is loaded, a single frame locks the cursor and switches the
            // handler's Camera off, unlike the offline test above.
            EngineHost.LoadFirstScene(Example.Scenes.Login);
            Cursor.lockState = CursorLockMode.None;
            Make<MouseCursor>("Cursor");
            var handler = Make<User_CharacterController_Camera_Handler>("Handler", h => h.gameObject.AddComponent<Camera>());
            EngineHost.RunFrame();
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(handler.GetComponent<Camera>().enabled);

            var cache = LoginClient._Script.login_Cache;
            // The saved name and email are read back into the login input fields.
            // DeleteAll_User_Pref_Data removes the UserName key.
            cache.SaveUserName_SaveUserEmail("Brom", "brom@example.com");
            cache._Fetch_All_Cached_Login_Data();
            Assert.Equal("Brom", LoginClient._Script.loginUserName_InputField.text);
            Assert.Equal("brom@example.com", cache.playerEmailInputField.text);
            cache.DeleteAll_User_Pref_Data();
            Assert.False(PlayerPrefs.HasKey("UserName"));
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", null);
        }

        [Fact]
        public void Preview_area_terms_character_mesh_and_the_extension_example()
        {
            // DisableSelf, set in the callback, leaves the object inactive without any frame being
            // run, while a default PreviewArea stays active.
            var preview = Make<PreviewArea>("Preview", p => p.DisableSelf = true);
            Assert.False(preview.gameObject.activeSelf);
            Assert.True(Make<PreviewArea>("Kept").gameObject.activeSelf);

            var terms = Make<Terms>("Terms", t => t.UserTerms = new GameObject("Text").AddComponent<Text>());
            EngineHost.RunFrame();
            Assert.StartsWith("Launcher Version: ", terms.UserTerms.text);

            GlobalUser user = StartOffline();
            // The anatomy lookup on the offline user is expected to scale the LeftToes bone to (5,
            // 4, 4).
            user.animator.gameObject.AddComponent<CharacterMesh>().Find_Avatar_Anatomy_Property_Transform(user);
            Near(new Vector3(5, 4, 4), user.animator.transform.Find("LeftToes").localScale);

            Assert.Equal("Questhi", ExtensionMethodExample.Test("Quest"));
        }
    }
}
