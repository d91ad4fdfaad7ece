/*
 * Shows a VIP or prestige badge plus a level numeral for a Vip record, and hides the whole card
 * when there is no VIP.
 */
using System.Collections.Generic;
using dalbelix.components;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.player_profile
{
    public class VipImageCard : Control
    {
        [SerializeField]
        private GameObject goVipImage;
        [SerializeField]
        private GameObject goPrestigeImage;
        private Vip _vip;
        public List<GameObject> VipNums = new List<GameObject>();
        
        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        public void SetVipCard(Vip vip)
        {
            this._vip = vip;
            DrawImage();
        }

        private void DrawImage()
        {
            // Every numeral is switched off first, so only the one for the current level is left
            // active.
            foreach (var item in VipNums)
            {
                item.SetActive(false);
            }
            // An Id below 1 or a level of 0 hides the card object itself along with both images.
            if (_vip.Id<1 || _vip.Level==0)
            {
                gameObject.SetActive(false);
                goVipImage.SetActive(false);
                goPrestigeImage.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                // FType 1 shows the VIP image and FType 2 the prestige image; any other value
                // leaves both images as they were.
                switch (_vip.FType)
                {
                    case 1:
                        goVipImage.SetActive(true);
                        goPrestigeImage.SetActive(false);
                        break;
                    case 2:
                        goVipImage.SetActive(false);
                        goPrestigeImage.SetActive(true);
                        break;
                }
                // Level n activates VipNums[n-1], so level 3 shows the third entry; VipNums needs
                // at least as many entries as the highest level.
                VipNums[_vip.Level - 1].SetActive(true);
            }
        }
    }
}
