/*
 * Tests `ManagedLabel` text taken from its owning control, the formats applied to it, delivery of
 * a published city change to subscribed controls, and closing a shown interface with its close
 * button. Three small `Control` subclasses act as owners: `LabelCard` supplies text, `CityWatcher`
 * counts updates and `Window` is an `Interface` control. Each test starts from a reset player loop
 * and runs frames so components can update.
 */
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using Google.FlatBuffers;
using UnityEngine;
using Xunit;

namespace Game.Tests.UI {
    /// <summary>
    /// The tests expect a code-managed label named `Title` under this card to show `title`, which
    /// is returned by the private `getTitleText`.
    /// </summary>
    public class LabelCard : Control {
        public string title;
        public override ControlType getType() { return ControlType.SliderCard; }
        private string getTitleText(ManagedLabel mLabel) { return title; }
    }

    /// <summary>
    /// Counts `UpdateControl` calls so a test can tell which subscribed controls were notified.
    /// </summary>
    public class CityWatcher : Control {
        public int updates;
        public override ControlType getType() { return ControlType.SliderCard; }
        public override void UpdateControl() { updates++; }
    }

    public class Window : Control {
        public override ControlType getType() { return ControlType.Interface; }
    }

    /// <summary>
    /// Every test class in the `Engine` collection runs one after another, because they share
    /// engine-wide state.
    /// </summary>
    [Collection("Engine")]
    public class UITests {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a freshly reset
        /// player loop.
        /// </summary>
        public UITests() {
            PlayerLoop.Reset();
        }

        /// <summary>
        /// Parenting the label under `owner` links it to that control in the tests below.
        /// </summary>
        static ManagedLabel Label(Control owner, string name) {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform);
            return go.AddComponent<ManagedLabel>();
        }

        [Fact]
        public void CodeManagedLabelShowsItsControlsGetterAndLocalizedLabelItsKey() {
            var card = new GameObject("Card").AddComponent<LabelCard>();
            card.title = "Ashford";
            var title = Label(card, "Title");
            title.managedType = ManagedType.CodeManaged;
            var localized = Label(card, "Caption");
            localized.setResourcesLocalizedKey("ACCEPT_IN_CLAN");
            // Label text is set during a frame, so both assertions follow one frame with a 0.1 s
            // step.
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal("Ashford", title.lbl.text);
            Assert.Equal("Accept into alliance", localized.lbl.text);

            // A null from the getter empties the label.
            card.title = null;
            // `SetLabelChanged` updates the text at once; no frame runs before the assertion.
            title.SetLabelChanged();
            Assert.Equal(string.Empty, title.lbl.text);
        }

        /// <summary>
        /// TimePeriod examples: 125 s is 2 min 5 s, shown `02:05`; 3725 s is 1 h 2 min 5 s. 90061 s
        /// is 1 day plus 3661 s, shown as `1d 01:01`, without seconds. The date rows read 90061 as
        /// seconds after the Unix epoch, and text that is not a number, such as `Ashford`, passes
        /// through unchanged.
        /// </summary>
        [Theory]
        [InlineData(ManagedFormat.None, "1234567", "1234567")]
        [InlineData(ManagedFormat.ResourceCounter, "2000000", "2M")]
        [InlineData(ManagedFormat.NumberWithSpaces, "1234567", "1 234 567")]
        [InlineData(ManagedFormat.TimePeriod, "125", "02:05")]
        [InlineData(ManagedFormat.TimePeriod, "3725", "01:02:05")]
        [InlineData(ManagedFormat.TimePeriod, "90061", "1d 01:01")]
        [InlineData(ManagedFormat.Date, "90061", "02.01.1970")]
        [InlineData(ManagedFormat.DateTime, "90061", "02.01.1970 01:01")]
        [InlineData(ManagedFormat.DateTimeReport, "90061", "02.01.1970 01:01:01")]
        [InlineData(ManagedFormat.LocationName, ":camp", "Camp")]
        [InlineData(ManagedFormat.DateTime, "Ashford", "Ashford")]
        public void FormatShapesTheGettersText(ManagedFormat format, string text, string shown) {
            var card = new GameObject("Card").AddComponent<LabelCard>();
            card.title = text;
            var title = Label(card, "Title");
            title.managedType = ManagedType.CodeManaged;
            title.managedFormat = format;
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(shown, title.lbl.text);
        }

        /// <summary>
        /// Builds a `DynamicData` buffer holding one city with the given id, plus an index vector
        /// naming the `City` source. It finishes the buffer and reads it back from a sized copy,
        /// the way a received push would be read.
        /// </summary>
        static DynamicData CityPush(int cityId) {
            var b = new FlatBufferBuilder(128);
            var name = b.CreateString("Ashford");
            City.StartCity(b); City.AddId(b, cityId); City.AddName(b, name);
            var cities = DynamicData.CreateCityVector(b, new[] { City.EndCity(b) });
            var index = DynamicData.CreateIndexVector(b, new[] { (int)DALBELIXDataSources.City });
            DynamicData.StartDynamicData(b);
            DynamicData.AddIndex(b, index); DynamicData.AddCity(b, cities);
            DynamicData.FinishDynamicDataBuffer(b, DynamicData.EndDynamicData(b));
            return DynamicData.GetRootAsDynamicData(new ByteBuffer(b.SizedByteArray()));
        }

        [Fact]
        public void PublishedCityChangeReachesSubscribedControlsThroughTheSender() {
            // Clears queued messages so anything published earlier cannot add updates in this
            // test.
            DALBELIXPublisher.instance.PublishMessages.Clear();
            new GameObject("GameState").AddComponent<GameState>();
            new GameObject("DALBELIXSender").AddComponent<DALBELIXSender>();
            // Key 7 is the pushed city, key 8 is another city and key 0 subscribes to the whole
            // table.
            var watchers = new[] { 7, 8, 0 }.Select(key => {
                var watcher = new GameObject("Watcher" + key).AddComponent<CityWatcher>();
                watcher.AddSubsciption(DALBELIXDataSources.City, key);
                return watcher;
            }).ToArray();
            var freed = new GameObject("Freed").AddComponent<CityWatcher>();
            freed.AddSubsciption(DALBELIXDataSources.City, 7);
            // The freed control subscribes to key 7, so its zero count shows that `Free` removed
            // the subscription.
            freed.getPublisher().Free(freed);

            // Delivery does not happen inside `DynamicData`; no control is updated until frames
            // run, and two are run before the counts are checked.
            Assert.True(GameState.DynamicData(CityPush(7)));
            Assert.All(watchers, w => Assert.Equal(0, w.updates));
            PlayerLoop.RunFrame(0.1f);
            PlayerLoop.RunFrame(0.1f);
            // Key 7 and the whole table (key 0) hear of city 7; key 8 and a freed control do not.
            Assert.Equal(new[] { 1, 0, 1 }, watchers.Select(w => w.updates));
            Assert.Equal(0, freed.updates);
        }

        [Fact]
        public void CloseButtonOnAShownInterfaceClosesTheVisibleStack() {
            // `ShowControl` below runs with a UI Root, a `Controls` object and a `ControlManager`
            // holding a `NullWindow` in the scene.
            new GameObject("UI Root").AddComponent<UIRoot>();
            new GameObject("Controls").AddComponent<Controls>();
            var manager = new GameObject("ControlManager").AddComponent<ControlManager>();
            manager.nullWindow = new GameObject("NullWindow").AddComponent<NullWindow>();
            var window = new GameObject("Window").AddComponent<Window>();
            window.gameObject.AddComponent<UIPanel>();
            window.MainScrollView = null;
            var button = new GameObject("controlCloseButton");
            // The button stays inactive until `ctrl` is set, so it is activated with its control
            // already assigned.
            button.SetActive(false);
            button.transform.SetParent(window.transform);
            var click = button.AddComponent<ButtonClick>();
            click.ctrl = window;
            button.SetActive(true);

            window.ShowControl();
            Assert.True(ControlManager.isAnyControlOpened());
            // `OnClick` is called directly, with no input event.
            click.OnClick();
            Assert.False(ControlManager.isAnyControlOpened());
            Assert.False(window.gameObject.activeSelf);
        }
    }
}
