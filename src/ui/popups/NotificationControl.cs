/*
 * Queues notification messages, each with a first part and an optional second part, and shows them
 * one at a time. Each message fades in with a TweenAlpha, stays for two seconds, then fades out.
 * When it is gone, the next queued message is shown after 0.1 seconds, or the control hides if the
 * queue is empty. While a message is animating, ShowControl does nothing, so later SetMessage
 * calls only add to the queue. The label getters read the current message's texts.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using dalbelix.components;

namespace dalbelix.ui.popups {
    internal class NotificationControl : Control {
        [SerializeField] private ManagedLabel lblNotificationCenter;
        [SerializeField] private ManagedLabel lblNotificationBottom;
        [SerializeField] private ManagedLabel lblNotificationTop;
        [SerializeField] private GameObject goOneLineMessagePanel;
        [SerializeField] private GameObject goTwoLinesMessagePanel;

        private string _notificationInfoFirstPartText;
        private string _notificationInfoSecondPartText;
        private TweenAlpha _tweener;
        private bool _isAnimationActive = false;

        /// <summary>
        /// The two lists form the queue. Both lists always grow and shrink together, so the same
        /// index in each refers to the same message.
        /// </summary>
        List<string> _message1Part = new List<string>();
        List<string> _message2Part = new List<string>();

        public override ControlType getType() {
            return ControlType.Notification;
        }

        public NotificationControl SetMessage(string firstPart, string secondPart = "") {
            // Duplicates are checked only by first part. A second message with the same first part
            // is dropped while the first one is still queued, even if its second part differs.
            if (!_message1Part.Contains(firstPart)) {
                _message1Part.Add(firstPart);
                _message2Part.Add(secondPart);
            }
            return this;            
        }

        public override void ShowControl() {
            // Skipping during an animation keeps the current message on screen. afterHideAnimate
            // picks up whatever was queued meanwhile.
            if (!_isAnimationActive) {
                showNextMessage();
                base.ShowControl();
            }
        }

        public void showNextMessage() {
            _isAnimationActive = true;

            // The queue must not be empty. With nothing queued, indexing element 0 throws.
            _notificationInfoFirstPartText = _message1Part[0];
            _notificationInfoSecondPartText = _message2Part[0];

            SetControlChanged();

            // An empty second part, which is the SetMessage default, selects the one-line panel.
            if (_notificationInfoSecondPartText.Length > 0) {
                goOneLineMessagePanel.SetActive(false);
                goTwoLinesMessagePanel.SetActive(true);
            } else {
                goOneLineMessagePanel.SetActive(true);
                goTwoLinesMessagePanel.SetActive(false);
            }

            _message1Part.RemoveAt(0);
            _message2Part.RemoveAt(0);

            _tweener = GetComponent<TweenAlpha>();
            showAnimate();
        }

        public override void UpdateControl() {
            base.UpdateControl();
        }

        public override void HideControl() {
            base.HideControl();
        }

        IEnumerator DelayedShow() {
            yield return new WaitForSeconds(0.1f);
            ShowControl();
        }

        IEnumerator hideAnimate() {
            yield return new WaitForSeconds(2);
            _tweener.SetOnFinished(afterHideAnimate);
            _tweener.PlayReverse();
        }

        void showAnimate() {
            _tweener.enabled = true;
            // Callback chain: the forward fade finishes, then delayHideAnimate runs, then
            // hideAnimate, then the reverse fade finishes, then afterHideAnimate.
            _tweener.SetOnFinished(delayHideAnimate);
            _tweener.PlayForward();
        }

        void delayHideAnimate() {
            StartCoroutine(hideAnimate());
        }

        private void afterHideAnimate() {
            // The flag is cleared before DelayedShow so that its ShowControl call passes the
            // guard.
            _isAnimationActive = false;

            if (_message1Part.Count > 0) {
                StartCoroutine(DelayedShow());
            } else {
                HideControl();
            }
        }

        protected string getNotificationTopText(ManagedLabel mLabel) {
            return _notificationInfoFirstPartText;
        }

        protected string getNotificationBottomText(ManagedLabel mLabel) {
            return _notificationInfoSecondPartText;
        }

        protected string getNotificationCenterText(ManagedLabel mLabel) {
            return _notificationInfoFirstPartText;
        }
    }
}
