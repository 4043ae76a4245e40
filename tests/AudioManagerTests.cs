/*
 * Checks that AudioManager.Play finds a clip by name among the manager's clips, places the
 * returned source at the emitter's position or at a given point, and applies the optional volume.
 * The source is kept for the clip's length, and an unknown name returns null and records no sound.
 */
using UnityEngine;
using Xunit;

public class AudioManagerTests : GameTest
{
    [Fact]
    public void PlaysAClipByNameAtTheEmitterUntilItsLengthHasPassed()
    {
        var prefab = Engine.Prefab("SoundStuff", root => root.AddComponent<AudioManager>().clips = new[] { new AudioClip("hitSound", 0.5f) });
        var manager = ((GameObject)Object.Instantiate(prefab)).GetComponent<AudioManager>();
        var emitter = new GameObject("Emitter");
        emitter.transform.position = new Vector3(2, 1, 0);

        AudioSource source = manager.Play("hitSound", emitter.transform);

        Assert.Equal(new Vector3(2, 1, 0), source.transform.position);
        Assert.Contains("hitSound @ Audio: hitSound", Engine.TakeSounds());
        // The clip is 0.5 s long, so the source still exists at 0.4 s and is gone by 0.55 s.
        // Unity's bool conversion of a destroyed object is false.
        Engine.Run(0.4f);
        Assert.True(source.gameObject);
        Engine.Run(0.15f);
        Assert.False(source.gameObject);
        Assert.Null(manager.Play("noSuchClip", emitter.transform));
        Assert.Empty(Engine.TakeSounds());
        Assert.Equal(0.3f, manager.Play("hitSound", emitter.transform, 0.3f).volume);
        Assert.Equal(0.3f, manager.Play("hitSound", Vector3.zero, 0.3f).volume);
    }
}
