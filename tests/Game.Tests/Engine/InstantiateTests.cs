using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests.Engine {
    public class Card : MonoBehaviour {
        public int count;
        [SerializeField] private string title;
        private int cache;
        public GameObject goIcon;
        public Transform outside;
        public List<Card> links;
        public int[] values;
        public bool awokeWithCount;

        public void set(string t, int c) {
            title = t;
            cache = c;
        }

        public string getTitle() { return title; }
        public int getCache() { return cache; }

        void Awake() {
            awokeWithCount = count == 7;
        }
    }

    [Collection("Engine")]
    public class InstantiateTests {
        public InstantiateTests() {
            PlayerLoop.Reset();
        }

        [Fact]
        public void CopiesTheTreeAndSerializedFieldsBeforeAwake() {
            var other = new GameObject("Other");
            var prefab = new GameObject("Prefab");
            var card = prefab.AddComponent<Card>();
            card.count = 7;
            card.set("t", 5);
            card.outside = other.transform;
            // links and goIcon can be used right after AddComponent because null serialized fields
            // are filled then, as the second test shows.
            card.links.Add(card);
            card.values = new[] { 1, 2 };
            card.goIcon.transform.localPosition = new Vector3(1, 2, 3);
            var parent = new GameObject("Parent");

            var copy = Object.Instantiate(prefab, parent.transform);
            var cc = copy.GetComponent<Card>();

            Assert.Equal("Prefab(Clone)", copy.name);
            Assert.Same(parent.transform, copy.transform.parent);
            Assert.Equal(7, cc.count);
            Assert.True(cc.awokeWithCount);
            Assert.Equal("t", cc.getTitle());
            // cache is private without [SerializeField], so the copy keeps the default 0 although
            // the prefab held 5.
            Assert.Equal(0, cc.getCache());
            // A reference to an object outside the prefab is kept. A reference to the prefab's own
            // Card (links[0]) is pointed at the copy's Card, and the list, the array and the child
            // object are new instances.
            Assert.Same(other.transform, cc.outside);
            Assert.Same(cc, cc.links[0]);
            Assert.NotSame(card.links, cc.links);
            Assert.NotSame(card.values, cc.values);
            Assert.NotSame(card.goIcon, cc.goIcon);
            Assert.Same(copy.transform, cc.goIcon.transform.parent);
            Assert.Equal(new Vector3(1, 2, 3), cc.goIcon.transform.localPosition);
        }

        [Fact]
        public void NullSerializedReferencesBecomeNamedChildrenAndCollectionsEmpty() {
            var card = new GameObject("Card").AddComponent<Card>();
            // The test expects the GameObject field to get a child named Icon, and the Transform
            // field an object named outside.
            Assert.Equal("Icon", card.goIcon.name);
            Assert.Same(card.transform, card.goIcon.transform.parent);
            Assert.Equal("outside", card.outside.name);
            Assert.Empty(card.links);
            Assert.Empty(card.values);
        }
    }
}
