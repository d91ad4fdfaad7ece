/*
 * Drives the sound helpers directly: a city-building click picks a clip from the helper's list,
 * and loadTrackInfo parses a track text into track lengths and named track lists, with either line
 * ending.
 */
using System.Linq;
using dalbelix;
using dalbelix.components;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The sounds list read into tracks and lists; a building click plays its track's clip.</summary>
    [Collection("Engine")]
    public class SoundTests
    {
        [Fact]
        public void BuildingClickPlaysItsTrackFromTheSoundsList()
        {
            PlayerLoop.Reset();
            var helper = new GameObject("SoundHelper").AddComponent<SoundHelper>();
            // Enough clips that the barracks click index falls inside the list.
            helper.audioClips = Enumerable.Range(0, 51).Select(i => new AudioClip()).ToList();
            SoundPlayerFunctions.PlaySoundOnCityBuildingClick(9);
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
            Assert.Same(helper.audioClips[SoundHelper.SOUND_CLICK_BARRACKS], helper.sceneSoundObject.GetComponent<AudioSource>().clip);

            // Rows before --- are index;name;length and rows after it are name=indices; the test
            // expects 2 tracks and an ambient list without track 2, whose length is 0.
            Assert.Equal(2, SoundPlayerFunctions.loadTrackInfo(new TextAsset("0;click;1\n1;level_up;2.5\n2;silent;0\n---\nambient=0;2;1\n")));
            Assert.Equal(2.5, SoundPlayerFunctions.SoundLength(1));
            Assert.Equal(new[] { 0, 1 }, SoundPlayerFunctions.trackLists["ambient"]);
        }

        [Fact]
        public void ASoundsListSavedWithWindowsLineEndingsLoadsItsLists()
        {
            Assert.Equal(2, SoundPlayerFunctions.loadTrackInfo(new TextAsset("0;click;1\r\n1;level_up;2.5\r\n2;silent;0\r\n---\r\nambient=0;2;1\r\n")));
            Assert.Equal(new[] { 0, 1 }, SoundPlayerFunctions.trackLists["ambient"]);
        }
    }
}
