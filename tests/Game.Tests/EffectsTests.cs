/*
 * One test builds a seeded scene from a Play script of new, add, set, prefab and pos commands and
 * runs it for two seconds. It then steps the scene further with Play.Then and checks several
 * things: what the effect components spawned, the arrow's animator state as the mouse moves, and
 * what was removed or came to rest after more time. Most steps' printed output is gathered, and it
 * must not mention an exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EffectsTests
    {
        [Fact]
        public void EffectsSpawnFadeFallAnimateAndGoAway()
        {
            string output = Play.Run(@"
seed 1
new SoundFX
add SoundFX AudioSource
new SmokePuff
add SmokePuff SpriteRenderer
add SmokePuff Smoke
prefab SmokePuff
new Chimney
add Chimney BlazeIt
set Chimney.BlazeIt.SmokeCloud @SmokePuff
set Chimney.BlazeIt.Delay false
new Pop
add Pop SpriteRenderer
add Pop DestructionPop
prefab Pop
new Seq
add Seq CreateSequence
set Seq.CreateSequence.objects @Pop @Pop
set Seq.CreateSequence.Scale 1,1,1
new Ground
set Ground.tag floor
add Ground BoxCollider
pos Ground 0,-3,0
new Leaf
add Leaf GravityLeaf
pos Leaf 0,2,0
new Arrow
add Arrow Animator
add Arrow BoxCollider2D
add Arrow forward
pos Arrow 3,3,0
new Wave
prefab Wave
new Shore
add Shore waveScript
set Shore.waveScript.wave @Wave
run 2");
            // Pops must number exactly two, one per @Pop listed in Seq's CreateSequence.objects,
            // while the smoke count is only held to a range.
            Assert.InRange(Object.FindObjectsOfType<Smoke>().Length, 4, 7);
            Assert.Equal(2, Object.FindObjectsOfType<DestructionPop>().Length);

            Play.Then("mouse 3,3\nrun 1");
            Assert.Equal("FORWARD", GameObject.Find("Arrow").GetComponent<Animator>().state);
            Play.Then("mouse -3,-3\nrun 1");
            Assert.Equal("New State", GameObject.Find("Arrow").GetComponent<Animator>().state);

            // The output of the two mouse steps is not added, so the final exception check covers
            // only Run and the wait steps.
            output += Play.Then("wait 1.5");
            Assert.Null(GameObject.Find("Seq"));
            Assert.Empty(Object.FindObjectsOfType<DestructionPop>());
            float y = GameObject.Find("Leaf").transform.position.y;
            Assert.InRange(y, -2.5f, -1.5f); // it stops on the floor's top (-2.5), less 0.55 and its random offset
            output += Play.Then("wait 1");
            Assert.NotNull(GameObject.Find("Wave(Clone)")); // a wave every 2.1 s from the start
            Assert.DoesNotContain("Exception", output);
        }
    }
}
