/*
 * Lets the player pick an avatar from a seven-slot carousel drawn on a rotating cylinder.
 * ShowControl reads the user's VIP state, loads every non-super-hero avatar into a linked list and
 * fills the slots; the avatar in the middle slot, slot 4, is the selection. The left and right
 * buttons start a 35-degree spin of the cylinder that Update eases toward its target. endRotation
 * then shifts the list by one avatar, refills the slots and snaps the cylinder back. An avatar is
 * usable when it needs no VIP or the player's active VIP id is at least the one it requires;
 * otherwise its slot shows a lock and a VIP level, and the change button is disabled.
 */
using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;
using Avatar = dalbelix.data.model.Avatar;

namespace dalbelix.ui.player_profile
{
    public class UserProfileChangeAvatarControl : Control
    {
        [SerializeField] private UISprite spriteAvatar1;
        [SerializeField] private UISprite spriteAvatar2;
        [SerializeField] private UISprite spriteAvatar3;
        [SerializeField] private UISprite spriteAvatar4;
        [SerializeField] private UISprite spriteAvatar5;
        [SerializeField] private UISprite spriteAvatar6;
        [SerializeField] private UISprite spriteAvatar7;
        /// <summary>
        /// VIP level indicators for each slot, indexed by level minus one; SetImage shows exactly
        /// one of them on a locked slot.
        /// </summary>
        public List<GameObject> VipNums1 = new List<GameObject>();
        public List<GameObject> VipNums2 = new List<GameObject>();
        public List<GameObject> VipNums3 = new List<GameObject>();
        public List<GameObject> VipNums4 = new List<GameObject>();
        public List<GameObject> VipNums5 = new List<GameObject>();
        public List<GameObject> VipNums6 = new List<GameObject>();
        public List<GameObject> VipNums7 = new List<GameObject>();
        [SerializeField] private GameObject goLock1;
        [SerializeField] private GameObject goLock2;
        [SerializeField] private GameObject goLock3;
        [SerializeField] private GameObject goLock4;
        [SerializeField] private GameObject goLock5;
        [SerializeField] private GameObject goLock6;
        [SerializeField] private GameObject goLock7;
        [SerializeField] private GameObject goBtnChange;
        [SerializeField] private GameObject goCylinder;

        /// <summary>
        /// Used as the per-frame Slerp fraction, not as a duration: each frame covers 75% of the
        /// remaining angle.
        /// </summary>
        public const float ROTATION_TIME = 0.75f;
        /// <summary>
        /// Degrees the cylinder turns around its Y axis for one step.
        /// </summary>
        public const int ROTATION_LENGTH = 35;
        public Avatar _selectedAvatar;
        private Quaternion _newRotation;
        private LinkedList<Avatar> _avatarLinkedList = new LinkedList<Avatar>();
        private bool _rotate;
        /// <summary>
        /// _first is the avatar in slot 1 and _last is the avatar just after slot 7; endRotation
        /// moves both one step in the same direction, which keeps this relation.
        /// </summary>
        private Avatar _first;
        private Avatar _last;
        private Direction _direction;
        private bool _vipActive;
        private Vip vip;

        public override ControlType getType()
        {
            return ControlType.SmallInterface;
        }

        public override void ShowControl()
        {
            // Reset on every show, so a VIP that isVipActive no longer accepts for the stored
            // expire date unlocks nothing; only a VIP id above 0 is checked at all.
            _vipActive = false;
            vip = GameState.selfUser.getCurrentVip();
            if (vip.Id > 0)
            {
                if (vip.isVipActive(GameState.selfUser.getVipInfo().ExpireDate))
                {
                    _vipActive = true;
                }
            }

            // Super-hero avatars are left out of the carousel, and the order follows the
            // dictionary's enumeration.
            foreach (var avatar in GameStateStatic.avatarsDict.Values)
            {
                if (avatar.FType == TypeAvatar.SUPER_HERO)
                {
                    continue;
                }

                _avatarLinkedList.AddLast(avatar);
            }

            // At least one avatar must remain after filtering; with none, First is null and this
            // line throws.
            _first = _avatarLinkedList.First.Value;
            RotateList(Direction.Right, _first);
            base.ShowControl();
        }

        public override void HideControl()
        {
            // The list is cleared on hide because ShowControl appends to it; showing twice without
            // hiding would add each avatar twice.
            _avatarLinkedList.Clear();
            base.HideControl();
        }

        private void SetImage(UISprite sprite, Avatar imageAvatar, int lockNum)
        {
            sprite.setControlImage(imageAvatar.Image);
            // Unlock rule used throughout this class: no VIP requirement (VipId 0), or an active
            // VIP whose id is at least the required one, e.g. VIP id 3 unlocks avatars needing 1
            // to 3. Locked avatars are passed to SetSpriteGrayForScrollScience with true.
            if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
            {
                sprite.gameObject.SetSpriteGrayForScrollScience(false);
            }
            else
            {
                sprite.gameObject.SetSpriteGrayForScrollScience(true);
            }

            switch (lockNum)
            {
                case 1:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock1.SetActive(false);
                    }
                    else
                    {
                        goLock1.SetActive(true);

                        foreach (GameObject go in VipNums1)
                        {
                            go.SetActive(false);
                        }
                        // Shows the indicator at the required VIP's level minus one, e.g. level 3
                        // lights VipNums1[2]; the list must hold at least that many entries.
                        VipNums1[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
                case 2:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock2.SetActive(false);
                    }
                    else
                    {
                        goLock2.SetActive(true);
                        foreach (GameObject go in VipNums2)
                        {
                            go.SetActive(false);
                        }
                        VipNums2[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
                case 3:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock3.SetActive(false);
                    }
                    else
                    {
                        goLock3.SetActive(true);
                        foreach (GameObject go in VipNums3)
                        {
                            go.SetActive(false);
                        }
                        VipNums3[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
                case 4:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock4.SetActive(false);
                    }
                    else
                    {
                        goLock4.SetActive(true);
                        foreach (GameObject go in VipNums4)
                        {
                            go.SetActive(false);
                        }
                        VipNums4[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
                case 5:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock5.SetActive(false);
                    }
                    else
                    {
                        goLock5.SetActive(true);
                        foreach (GameObject go in VipNums5)
                        {
                            go.SetActive(false);
                        }
                        VipNums5[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
                case 6:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock6.SetActive(false);
                    }
                    else
                    {
                        goLock6.SetActive(true);
                        foreach (GameObject go in VipNums6)
                        {
                            go.SetActive(false);
                        }
                        VipNums6[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
                case 7:
                    if (imageAvatar.VipId == 0 || (_vipActive && vip.Id >= imageAvatar.VipId))
                    {
                        goLock7.SetActive(false);
                    }
                    else
                    {
                        goLock7.SetActive(true);
                        foreach (GameObject go in VipNums7)
                        {
                            go.SetActive(false);
                        }
                        VipNums7[GameStateStatic.vipsDict[imageAvatar.VipId].Level - 1].SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills all seven slots from one avatar, wrapping around the list at either end. Moving
        /// right, current goes in slot 1 and the next six follow it; moving left, slot 7 gets the
        /// avatar before current and the slots fill backwards to slot 1. With fewer than seven
        /// avatars the same avatar appears in several slots, e.g. five avatars A0 to A4 fill the
        /// slots as A0 A1 A2 A3 A4 A0 A1.
        /// </summary>
        private void RotateList(Direction direction, Avatar current)
        {
            Avatar avatar = current;

            if (direction == Direction.Right)
            {
                SetImage(spriteAvatar1, avatar, 1);

                avatar = getNextOrFirstValue(avatar);
                SetImage(spriteAvatar2, avatar, 2);

                avatar = getNextOrFirstValue(avatar);
                SetImage(spriteAvatar3, avatar, 3);

                avatar = getNextOrFirstValue(avatar);
                SetImage(spriteAvatar4, avatar, 4);
                // Slot 4 is the middle of the carousel and holds the selection; the change button
                // is enabled only if that avatar is unlocked.
                selectAvatar(avatar);
                if (avatar.VipId == 0 || (_vipActive && vip.Id >= avatar.VipId))
                {
                    goBtnChange.SetButtonState(true);
                }
                else
                {
                    goBtnChange.SetButtonState(false);
                }

                avatar = getNextOrFirstValue(avatar);
                SetImage(spriteAvatar5, avatar, 5);

                avatar = getNextOrFirstValue(avatar);
                SetImage(spriteAvatar6, avatar, 6);

                avatar = getNextOrFirstValue(avatar);
                SetImage(spriteAvatar7, avatar, 7);


                // Recomputed here so that _last is the avatar after slot 7 even on the first fill.
                _last = getNextOrFirstValue(avatar);;
            }
            else
            {
                // endRotation passes _last here, so slot 7 gets the avatar just before it and,
                // after seven backward steps, slot 1 lands on _first.
                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar7, avatar, 7);

                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar6, avatar, 6);

                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar5, avatar, 5);

                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar4, avatar, 4);
                selectAvatar(avatar);
                if (avatar.VipId == 0 || (_vipActive && vip.Id >= avatar.VipId))
                {
                    goBtnChange.SetButtonState(true);
                }
                else
                {
                    goBtnChange.SetButtonState(false);
                }

                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar3, avatar, 3);

                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar2, avatar, 2);

                avatar = getPrevOrLastValue(avatar);
                SetImage(spriteAvatar1, avatar, 1);
            }
        }

        private void selectAvatar(Avatar newAvatar)
        {
            _selectedAvatar = newAvatar;
        }

        private bool btnChangeClick(GameObject go)
        {
            // Sends the selected avatar's id as a string with the changeAvatar command, then
            // closes the control.
            WrapperHelper.wrapperRequest(PB.command.changeAvatar, _selectedAvatar.Id.ToString());

            HideControl();

            return true;
        }

        private bool btnCancelClick(GameObject go)
        {
            HideControl();

            return true;
        }

        private bool rightButtonClick(GameObject go)
        {
            _direction = Direction.Right;
            // A click during a spin finishes the current step at once instead of starting another;
            // because the direction is stored first, that finished step shifts the list in the
            // direction just clicked.
            if (_rotate)
            {
                endRotation();
            }
            else
            {
                // The target is +35 degrees around the Y axis; the left button uses -35.
                _newRotation = Quaternion.Euler(new Vector3(0, ROTATION_LENGTH));
                _rotate = true;    
            }
            
            
            return true;
        }

        private bool leftButtonClick(GameObject go)
        {
            _direction = Direction.Left;
            if (_rotate)
            {
                endRotation();
            }
            else
            {
                _newRotation = Quaternion.Euler(new Vector3(0, -ROTATION_LENGTH));
                _rotate = true;    
            }
            
            
            return true;
        }

        private void endRotation()
        {
            _rotate = false;

            if (_direction == Direction.Right)
            {
                _first = getNextOrFirstValue(_first);
                _last = getNextOrFirstValue(_last);
                RotateList(_direction, _first);
            }
            else
            {
                _first = getPrevOrLastValue(_first);
                _last = getPrevOrLastValue(_last);
                RotateList(_direction, _last);
            }

            // Resetting the cylinder after the images have shifted makes the spin look continuous:
            // it turns by one slot, then jumps back with each slot now showing its neighbour's
            // avatar.
            goCylinder.transform.rotation = Quaternion.Euler(new Vector3(0, 0));
        }

        private Avatar getNextOrFirstValue(Avatar avatar)
        {
            // Find locates the first node that holds the avatar, and Next is null only at the
            // tail, where the lookup wraps to the head; Find runs twice here, and each call is a
            // linear scan.
            return _avatarLinkedList.Find(avatar).Next == null ? _avatarLinkedList.First.Value : _avatarLinkedList.Find(avatar).Next.Value;
        }

        private Avatar getPrevOrLastValue(Avatar avatar)
        {
            // Mirror of getNextOrFirstValue, wrapping from the head to the tail.
            return _avatarLinkedList.Find(avatar).Previous == null ? _avatarLinkedList.Last.Value : _avatarLinkedList.Find(avatar).Previous.Value;
        }


        void Update()
        {
            if (_rotate)
            {
                // Each frame closes 75% of the remaining angle, so 35 degrees shrinks to about
                // 8.75, then 2.19, then 0.55; Unity's approximate Quaternion equality then ends
                // the spin after a few frames.
                goCylinder.transform.rotation = Quaternion.Slerp(goCylinder.transform.rotation, _newRotation, ROTATION_TIME);
                if (goCylinder.transform.rotation == _newRotation)
                {
                    endRotation();
                }
            }
        }
    }
}
