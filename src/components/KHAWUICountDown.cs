/*
 * Shows a time value as text on the sibling UILabel and, once started, keeps it in step with
 * GameState.currentServerTime, either counting down to a fixed finish moment or counting up from
 * the set value. Setting time records the current server time and the finish moment, then draws
 * the value at once. start or startForward then sets the direction and turns on run, and Update
 * reformats the label every frame while run is set. When a countdown reaches zero it stops itself,
 * draws the clamped final value and calls UpdateControl on controlToUpdate if one was given.
 */
using System;
using UnityEngine;
using dalbelix.data;

namespace dalbelix.components {
    [Serializable]

    [RequireComponent(typeof(UILabel))]
    public class KHAWUICountDown : MonoBehaviour {

        /// <summary>
        /// Seconds given through the time setter. The countdown display is clamped to this value,
        /// and the forward count starts from it.
        /// </summary>
        [SerializeField]
        private double _time;

        /// <summary>
        /// Server time at which time was last set; the reference point for counting up.
        /// </summary>
        [SerializeField]
        private double _trueTimeAtSetTime;

        /// <summary>
        /// Server time at which a countdown reaches zero: the set moment plus the duration.
        /// </summary>
        [SerializeField]
        private double _trueTimeFinishAt;

        public Control controlToUpdate;

        [SerializeField]
        private bool run;

        [SerializeField]
        public bool showHours;

        [SerializeField]
        public bool onlyMinutes;

        [SerializeField]
        public bool showFourDigits;

        /// <summary>
        /// Positive counts up, negative counts down, and zero stops the timer with a warning on the
        /// next Update. Only start and startForward set it.
        /// </summary>
        [SerializeField]
        private int direction;

        /// <summary>
        /// The getter narrows the stored double to float. The setter resets both reference moments,
        /// so a running timer continues from the new value.
        /// </summary>
        public float time {
            get {
                return ( float )_time;
            }
            set {
                _time = value;
                _trueTimeAtSetTime = GameState.currentServerTime;
                _trueTimeFinishAt = _trueTimeAtSetTime + _time;
                setText();
            }
        }

        public bool Running {
            get { return run; }
        }

        void Start() {
            init();
        }

        void Update() {
            // realTime stays 0 when not running; it is used only when run or needToUpdateTime is
            // set.
            double realTime = 0.0d;
            bool needToUpdateTime = false;
            if( run ) {
                var gameTimeSec = GameState.currentServerTime;
                if( direction > 0 ) {
                    // Counting up: with time set to 10 at server time 100 and now 130, the label
                    // shows 40 seconds.
                    realTime = _time + ( gameTimeSec - _trueTimeAtSetTime );
                } else if( direction < 0 ) {
                    // Counting down measures against the fixed finish moment, so frame timing does
                    // not drift it; with the finish at 160 and now 130, this gives 30.
                    realTime = _trueTimeFinishAt - gameTimeSec;
                    if( realTime <= 0.0d ) {
                        run = false;
                        // needToUpdateTime lets this frame still draw the final value after run
                        // was cleared.
                        needToUpdateTime = true;
                        updateParentControl();
                    }
                } else {
                    run = false;
                    Debug.LogWarning( "UICountDown direction == 0 !!!" );
                    return;
                }
            }
            if( run || needToUpdateTime ) {
                if( direction < 0 ) {
                    // Clamps the countdown to the range 0 to _time, so the label never shows a
                    // negative value or more than the set duration.
                    realTime = Math.Min( _time, realTime );
                    realTime = Math.Max( 0, realTime );
                }
                var ts = TimeSpan.FromSeconds( realTime );
                string stringTime = string.Empty;
                // Minutes here ignores hours and days, so 3725 seconds shows 02:05.
                if( onlyMinutes ) {
                    stringTime = string.Format( "{0:D2}:{1:D2}", ts.Minutes, ts.Seconds );
                } else {
                    // Under one hour shows MM:SS, or HH:MM:SS with showHours. Otherwise it shows
                    // HH:MM, then either a day prefix or an appended :SS. For example, 3725 gives
                    // 01:02:05, and 90000 gives 1, the localized day abbreviation, and 01:00.
                    if( ts.Days == 0 && ( ts.Hours < 1 ) ) {
                        if( showHours ) {
                            stringTime = string.Format( "{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds );
                        } else {
                            stringTime = string.Format( "{0:D2}:{1:D2}", ts.Minutes, ts.Seconds );
                        }
                    } else {
                        stringTime = string.Format( "{0:D2}:{1:D2}", ts.Hours, ts.Minutes );
                        if( ts.Days != 0 ) {
                            stringTime = ts.Days + Localization.Get( "DAYS_REDUCTION" ) + " " + stringTime;
                        } else {
                            stringTime += string.Format( ":{0:D2}", ts.Seconds );
                        }
                    }
                }
                // Replaces the formats above with two fields: a day count with its word form, else
                // HH:MM, else MM:SS. For example, 3725 gives 01:02.
                if( showFourDigits ) {
                    if( ts.Days != 0 ) {
                        stringTime = getDaysAsStringFormat( ts.Days );
                    } else if( ts.Hours != 0 ) {
                        stringTime = string.Format( "{0:D2}:{1:D2}", ts.Hours, ts.Minutes );
                    } else {
                        stringTime = string.Format( "{0:D2}:{1:D2}", ts.Minutes, ts.Seconds );
                    }
                }
                label.text = stringTime;
            }
        }

        UILabel label;

        void updateParentControl() {
            if( controlToUpdate != null ) {
                controlToUpdate.UpdateControl();
            }
        }

        public void setUpdateControlOnFinish( Control control ) {
            controlToUpdate = control;
        }

        /// <summary>
        /// Seconds until the finish moment by server time, or -1 when no direction is set.
        /// </summary>
        private double TimeLeft {
            get {
                if( direction == 0 ) {
                    return -1;
                } else {
                    var realNowTimeSpanSec = GameState.currentServerTime;
                    var realEndTime = _trueTimeFinishAt;
                    return realEndTime - realNowTimeSpanSec;
                }
            }
        }

        /// <summary>
        /// Draws the set value without running, using the same rules as Update but without the
        /// showHours branch. It also resolves the label if Start has not run yet.
        /// </summary>
        void setText() {
            double realTime = _time;
            realTime = Math.Min( _time, realTime );
            realTime = Math.Max( 0, realTime );
            var ts = TimeSpan.FromSeconds( realTime );
            string stringTime = string.Empty;
            if( onlyMinutes ) {
                stringTime = string.Format( "{0:D2}:{1:D2}", ts.Minutes, ts.Seconds );
            } else {
                if( ts.Days == 0 && ( ts.Hours < 1 ) ) {
                    stringTime = string.Format( "{0:D2}:{1:D2}", ts.Minutes, ts.Seconds );
                } else {
                    stringTime = string.Format( "{0:D2}:{1:D2}", ts.Hours, ts.Minutes );
                    if( ts.Days != 0 ) {
                        stringTime = ts.Days + Localization.Get( "DAYS_REDUCTION" ) + " " + stringTime;
                    } else {
                        stringTime += string.Format( ":{0:D2}", ts.Seconds );
                    }
                }
            }
            if( showFourDigits ) {
                if( ts.Days != 0 ) {
                    stringTime = getDaysAsStringFormat( ts.Days );
                } else if( ts.Hours != 0 ) {
                    stringTime = string.Format( "{0:D2}:{1:D2}", ts.Hours, ts.Minutes );
                } else {
                    stringTime = string.Format( "{0:D2}:{1:D2}", ts.Minutes, ts.Seconds );
                }
            }
            if( label == null ) {
                label = gameObject.GetComponent<UILabel>();
            }
            label.text = stringTime;
        }

        /// <summary>
        /// Starts a countdown only while the finish moment lies ahead. On a timer that is already
        /// running, this call just switches the direction to down.
        /// </summary>
        public void start() {
            direction = -1;
            // лишняя проверка из-за потери точности
            if( !run && TimeLeft > 0 ) {
                run = true;
            }
        }

        /// <summary>
        /// Counts up, but uses the same check against the finish moment, so it starts only while
        /// that moment lies ahead.
        /// </summary>
        public void startForward() {
            direction = 1;
            if( !run && TimeLeft > 0 ) {
                run = true;
            }
        }

        public void stop() {
            run = false;
        }

        private bool wasInit = false;

        /// <summary>
        /// Resolves the label once; later calls return immediately.
        /// </summary>
        public void init() {
            if( wasInit ) {
                return;
            }
            if( null == label ) {
                label = gameObject.GetComponent<UILabel>();
            }
            wasInit = true;
        }

        /// <summary>
        /// Calls init first so the label is found even before Start has run.
        /// </summary>
        public void clear() {
            init();
            label.text = string.Empty;
        }

        /// <summary>
        /// Picks the day word from the number's last digits. Values from 11 to 19 modulo 100 take
        /// DAYS, a last digit of 1 takes DAY, 2 to 4 take DAYS2, and anything else takes DAYS. For
        /// example, 21 gives DAY, 112 gives DAYS and 23 gives DAYS2.
        /// </summary>
        private static string getDaysAsStringFormat( int number ) {
            string result = number + " ";
            number %= 100;
            if( ( number >= 11 ) && ( number <= 19 ) ) {
                result += Localization.Get( "DAYS" );
            } else {
                int i = number % 10;
                switch( i ) {
                    case ( 1 ): {
                            result += Localization.Get( "DAY" );
                            break;
                        }
                    case ( 2 ):
                    case ( 3 ):
                    case ( 4 ): {
                            result += Localization.Get( "DAYS2" );
                            break;
                        }
                    default: {
                            result += Localization.Get( "DAYS" );
                            break;
                        }
                }
            }
            return result;
        }

    }

}
