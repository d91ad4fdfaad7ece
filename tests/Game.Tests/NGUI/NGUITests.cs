/*
 * Drives the NGUI components through PlayerLoop frames and checks what they leave behind: grid
 * positions, toggle groups, tweens, localized strings and the text that UIScreen.Describe returns.
 * Each test builds its own GameObjects, and the constructor resets PlayerLoop first. Time moves
 * only when a test calls RunFrame, so tween progress and startsActive depend on those calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests.NGUI {
    /// <summary>
    /// Tests in the "Engine" collection run one after another, because they share PlayerLoop and
    /// engine state.
    /// </summary>
    [Collection("Engine")]
    public class NGUITests {
        public NGUITests() {
            // xUnit creates a new instance for each test, so this reset runs before every test.
            PlayerLoop.Reset();
        }

        /// <summary>
        /// Passing false to SetParent keeps the new child's local transform at zero, so Reposition
        /// alone sets its position.
        /// </summary>
        static T child<T>(GameObject parent, string name) where T : Component {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void GridLaysOutActiveChildrenInOrder() {
            var grid = new GameObject("Grid").AddComponent<UIGrid>();
            grid.cellWidth = 100;
            grid.cellHeight = 50;
            grid.maxPerLine = 2;
            var a = child<UIWidget>(grid.gameObject, "a").transform;
            var hidden = child<UIWidget>(grid.gameObject, "hidden").transform;
            var b = child<UIWidget>(grid.gameObject, "b").transform;
            var c = child<UIWidget>(grid.gameObject, "c").transform;
            // The inactive child sits between a and b, so the grid has to skip it while keeping
            // sibling order.
            hidden.gameObject.SetActive(false);
            // With cells of 100×50 and two per line: a lands at (0,0), b at (100,0), and c wraps
            // to the next row at (0,-50).
            grid.Reposition();
            Assert.Equal(new Vector3(0, 0, 0), a.localPosition);
            Assert.Equal(new Vector3(100, 0, 0), b.localPosition);
            Assert.Equal(new Vector3(0, -50, 0), c.localPosition);
            Assert.Equal(new List<Transform> { a, b, c }, grid.GetChildList());
            // Only three children are active, so index 3 is past the end.
            Assert.Null(grid.GetChild(3));
            // Once inactive children count again, index 1 is the hidden one.
            grid.hideInactive = false;
            Assert.Same(hidden, grid.GetChild(1));
        }

        [Fact]
        public void ToggleGroupKeepsOneOnAndSwitchesItsObjects() {
            var root = new GameObject("Tabs");
            var t1 = child<UIToggle>(root, "Tab_1");
            var t2 = child<UIToggle>(root, "Tab_2");
            var page2 = new GameObject("Page2");
            t2.gameObject.AddComponent<UIToggledObjects>().activate.Add(page2);
            // Sharing group 7 makes the toggles exclusive, so turning one on turns the other off.
            t1.group = t2.group = 7;
            t1.startsActive = true;
            var changed = new List<string>();
            t1.onChange.Add(new EventDelegate(() => changed.Add(UIToggle.current.name + "=" + UIToggle.current.value)));
            // startsActive only takes effect once a frame has run.
            PlayerLoop.RunFrame(0.1f);
            Assert.True(t1.value);
            Assert.False(page2.activeSelf);
            t2.value = true;
            Assert.False(t1.value);
            Assert.True(page2.activeSelf);
            // Only t1 has a handler, so the log holds its start-up True and then its False when t2
            // takes over.
            Assert.Equal(new[] { "Tab_1=True", "Tab_1=False" }, changed);
            t2.Set(false, true);
            Assert.False(page2.activeSelf);
        }

        [Fact]
        public void TweenReachesItsEndAndRunsFinishedDelegates() {
            var tween = new GameObject("Icon").AddComponent<TweenPosition>();
            tween.enabled = false;
            tween.from = Vector3.zero;
            tween.to = new Vector3(10, 0, 0);
            tween.duration = 1f;
            int finished = 0;
            // as a fade that turns round when it ends: the handler clears itself and plays back
            tween.SetOnFinished(() => { finished++; tween.onFinished.Clear(); tween.PlayReverse(); });
            tween.PlayForward();
            // Half of the one-second duration gives x = 0 + 0.5 × 10 = 5.
            PlayerLoop.RunFrame(0.5f);
            Assert.Equal(5f, tween.transform.localPosition.x, 3);
            // Another 0.6 s would pass the end, so the position stops at 10 and finished fires
            // once. The handler then plays in reverse, which keeps the tween enabled.
            PlayerLoop.RunFrame(0.6f);
            Assert.Equal(10f, tween.transform.localPosition.x, 3);
            Assert.Equal(1, finished);
            Assert.True(tween.enabled);
            // The reverse run takes the full second back to 0 and then disables the tween. The
            // handler already cleared itself, so finished stays at 1.
            PlayerLoop.RunFrame(1f);
            Assert.Equal(0f, tween.transform.localPosition.x, 3);
            Assert.False(tween.enabled);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void LocalizationReadsTheFileAndFallsBackToTheKey() {
            Assert.Equal("OK", Localization.Get("OK"));
            Assert.Equal("Do you really want to quit the game?", Localization.Get("CONFIRM_QUIT"));
            // A missing key comes back as the key itself, and Exists reports it as absent.
            Assert.Equal("NO_SUCH_KEY", Localization.Get("NO_SUCH_KEY"));
            Assert.False(Localization.Exists("NO_SUCH_KEY"));
            Assert.Equal("Golem, level 3", Localization.Format("MONSTER_GOLEM", 3));
        }

        [Fact]
        public void ScreenListsOnlyWhatIsVisible() {
            var root = new GameObject("UI Root");
            var title = child<UILabel>(root, "Title");
            title.text = "Hello";
            var icon = child<UISprite>(title.gameObject, "Icon");
            icon.spriteName = "gold";
            // The inactive label and the label with zero alpha are both expected to be left out of
            // the description.
            child<UILabel>(root, "Hidden").gameObject.SetActive(false);
            var faded = child<UILabel>(root, "Faded");
            faded.text = "gone";
            faded.alpha = 0f;
            child<UIToggle>(root, "Tab").startsActive = true;
            child<UIInput>(root, "Name").value = "Bob";
            PlayerLoop.RunFrame(0.1f);
            // Each visible widget gets one line, giving its path from the root and then its kind
            // and state, in hierarchy order.
            Assert.Equal(
                "UI Root/Title: label \"Hello\"\n" +
                "UI Root/Title/Icon: sprite gold\n" +
                "UI Root/Tab: toggle on\n" +
                "UI Root/Name: input \"Bob\"\n",
                UIScreen.Describe(root));
        }
    }
}
