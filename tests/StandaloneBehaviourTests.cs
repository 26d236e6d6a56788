using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class StandaloneBehaviourTests : Frames
    {
        [Fact]
        public void Drop_Rotation_turns_90_degrees_a_second_about_y()
        {
            var drop = Make<Drop_Rotation>("Drop");
            EngineHost.RunFrames(30);
            Assert.Equal(45f, drop.transform.eulerAngles.y, 2);
        }
    }
}
