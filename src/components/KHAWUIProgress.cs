/*
 * Fills a UIProgressBar over time. While run is set, passed grows by rate per second until it
 * reaches full, and the bar shows passed divided by full. OnStart fires from start, OnEnd fires
 * once when the ratio first exceeds 1, and OnUpdate fires every UpdateTime seconds even when
 * stopped.
 */
using System;
using UnityEngine;
using dalbelix.data;

namespace dalbelix.components {

    [RequireComponent( typeof( UIProgressBar ) )]
    public class KHAWUIProgress : MonoBehaviour {

        public float full;
        public float passed;
        public float rate = 1.0f;
        public float UpdateTime = 1.0f;
        public bool turnOffonFinish;
        public UILabel progressLabel;
        public bool run;
        private UnityEngine.Vector2 size;
        private UIProgressBar progress;

        public Action OnUpdate = () => { };

        public Action OnStart = () => { };

        public Action OnEnd = () => { };

        void Start() {
            progress = GetComponent<UIProgressBar>();
            _updateTime = UpdateTime;
        }

        float _updateTime;

        float previousProgress;

        bool ended;

        void Update() {
            // passed can overshoot full by one frame's step; that overshoot is what sends the
            // ratio into the end branch.
            if( run && passed < full ) {
                passed += Time.deltaTime * rate;
            }

            float progressState = passed / full;
            // A ratio of exactly 1 stays in this branch, so OnEnd fires only once passed exceeds
            // full.
            if( progressState <= 1.0f ) {
                ended = false;
                previousProgress = progress.value;
                progress.value = progressState;
            } else {
                progress.value = 1.0f;
                if( !ended ) {
                    ended = true;
                    if( turnOffonFinish ) {
                        stop();
                    }
                    OnEnd();
                }
            }
            if( progressLabel != null ) {
                progressLabel.text = string.Format( "{0}/{1}",
                    DALBELIXHelper.getFormattedNumber( ( int )passed ),
                    DALBELIXHelper.getFormattedNumber( ( int )full ) );
            }

            // The timer starts at UpdateTime in Start, so OnUpdate fires on the first frame.
            _updateTime += Time.deltaTime;
            if( _updateTime >= UpdateTime ) {
                OnUpdate();
                _updateTime = 0;
            }
        }

        public void start() {
            previousProgress = 0;
            ended = false;
            run = true;
            OnStart();
        }

        public void stop() {
            run = false;
        }

    }

}
