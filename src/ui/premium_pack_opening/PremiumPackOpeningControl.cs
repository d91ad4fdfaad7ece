/*
 * Displays the result of opening a premium pack. setHeroPremiumPack must run before ShowControl,
 * because every fill step reads _premiumPack. ShowControl sets the chest icon and rarity
 * background, and sets the pack name only when there are several prizes. It then gives the
 * sub-panels the control's own depth, registers them with ControlManager and puts the particle
 * renderers on the particle panel's sorting order. Finally it empties the item grid and builds one
 * card per prize entry, looking each id up in the GameStateStatic dictionary for the pack's
 * content type. HideControl removes the cards and drops the pack reference.
 */
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using System.Linq;
using UnityEngine;

namespace dalbelix.ui.premium_pack_opening {
    internal class PremiumPackOpeningControl : Control {

        [SerializeField] private ManagedLabel lblPackNameLabel;
        [SerializeField] private ManagedLabel lblChestOneItemNameLabel;
        [SerializeField] private ManagedLabel lblOneContentItemName;
        [SerializeField] private ManagedLabel lblOneContentItemCount;
        [SerializeField] private UISprite spriteChestIconSprite;
        [SerializeField] private UISprite spriteChestBGColor;
        [SerializeField] private UISprite spriteOneContentItemIcon;
        [SerializeField] private UISprite spriteOneItemBGColor;
        [SerializeField] private GameObject goChestInfoBlock;
        [SerializeField] private GameObject goSeveralItemsChestContent;
        [SerializeField] private GameObject goPacksCountLabel;
        [SerializeField] private GameObject goScrollView;
        [SerializeField] private GameObject goItemsGrid;
        [SerializeField] private GameObject goOneItemChestContent;
        [SerializeField] private GameObject goBG;
        [SerializeField] private GameObject goGlow;
        [SerializeField] private GameObject goSparks;
        [SerializeField] private GameObject goSparks2;
        [SerializeField] private GameObject goRays;
        [SerializeField] private GameObject goParticles;
        [SerializeField] private GameObject goTopOrder;
        
        /// <summary>
        /// This is set by prepareItemsGrid. HideControl iterates it, so hiding before any
        /// ShowControl would dereference null.
        /// </summary>
        UIGrid _grid;

        HeroPremiumPack _premiumPack;
        UIPanel _scrollViewPanel;

        int _singleAwardItemsCount = 0;
        string _singleAwardItemIcon;
        /// <summary>
        /// This and the neighbouring _singleAward fields are written only by fillOnePrizeItemBlock.
        /// </summary>
        ServerLocalizedString? _singleAwardItemName = null;
        int _singleAwardItemRarityType;

        public override ControlType getType() {
            return ControlType.SmallInterface;
        }

        /// <summary>
        /// Returns this so the call can be chained before ShowControl.
        /// </summary>
        public PremiumPackOpeningControl setHeroPremiumPack(HeroPremiumPack premiumPack) {
            _premiumPack = premiumPack;
            return this;
        }

        public override void ShowControl() {     
            fillChestInfoBlock();   
            base.ShowControl();
            SetParticles();
            fillSeveralPrizeItemsBlock();
            SetControlChanged();            
        }

        void SetParticles() {
            // These three sub-panels are given the same depth as the control's own panel.
            goBG.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goTopOrder.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
            goChestInfoBlock.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

            ControlManager.AddPanel(goBG.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goParticles.GetComponent<UIPanel>(), false);
            // All four particle systems take the particle panel's sorting order, so they render at
            // that panel's layer.
            goGlow.GetComponent<ParticleSystemRenderer>().sortingOrder = goParticles.GetComponent<UIPanel>().sortingOrder;
            goSparks.GetComponent<ParticleSystemRenderer>().sortingOrder = goParticles.GetComponent<UIPanel>().sortingOrder;
            goSparks2.GetComponent<ParticleSystemRenderer>().sortingOrder = goParticles.GetComponent<UIPanel>().sortingOrder;
            goRays.GetComponent<ParticleSystemRenderer>().sortingOrder = goParticles.GetComponent<UIPanel>().sortingOrder;

            ControlManager.AddPanel(goChestInfoBlock.GetComponent<UIPanel>(), false);
            ControlManager.AddPanel(goTopOrder.GetComponent<UIPanel>(), false);
        }
        
        public override void UpdateControl() {
            base.UpdateControl();
        }

        public override void HideControl() {
            // Each card is hidden and then removed. _premiumPack is cleared afterwards, so
            // setHeroPremiumPack is needed again before the next show.
            foreach(Transform childGo in _grid.GetChildList()) {
                childGo.GetComponent<Control>().HideControl();
                childGo.GetComponent<Control>().RemoveControl();
            }            
            _premiumPack = null;
            base.HideControl();
        }

        public void fillChestInfoBlock() {
            KHAWUIHelper.setControlImage(spriteChestIconSprite, _premiumPack.icon);
            KHAWUIHelper.setItemBGImage(spriteChestBGColor, _premiumPack.rarityType, true);
            // With one prize, the name label is not set here and keeps whatever text it had.
            if (_premiumPack.prizes.Count > 1) {
                lblPackNameLabel.setServerString(_premiumPack.name);
            } 
        }

        public void fillOnePrizeItemBlock() {
            goSeveralItemsChestContent.SetActive(false);   
            // Takes the first entry in the prizes' enumeration order. With no prizes, the result
            // is the default pair, whose key and value are both 0.
            int awardItemId = _premiumPack.prizes.FirstOrDefault().Key;
            _singleAwardItemsCount = _premiumPack.prizes.FirstOrDefault().Value;
            // A content type other than these two leaves the single-award fields unchanged.
            switch (_premiumPack.contentType) {
                case "hero_premium_pack":
                    HeroMaterialsStatic material = GameStateStatic.heroMaterialsStaticsDict[awardItemId];
                    _singleAwardItemIcon = material.Image;
                    _singleAwardItemName = material.Name;
                    _singleAwardItemRarityType = material.FType;
                    break;
                case "runes_premium_pack":
                    Runes rune = GameStateStatic.runesDict[awardItemId];
                    _singleAwardItemIcon = rune.Image;
                    _singleAwardItemName = rune.Name;
                    _singleAwardItemRarityType = rune.FType;
                    break;

            }            
        }

        public void fillSeveralPrizeItemsBlock() {
            goSeveralItemsChestContent.SetActive(true);
            // The packs-count label is shown only when packsCount is positive.
            goPacksCountLabel.SetActive(_premiumPack.packsCount > 0 ? true : false);
            _scrollViewPanel = goScrollView.GetComponent<UIPanel>();            
            _scrollViewPanel.depth = GetComponent<UIPanel>().depth;
            prepareItemsGrid();   
            fillSeveralPrizesItemsGrid();
        }

        private void fillSeveralPrizesItemsGrid() {
            ControlManager.AddPanel(_scrollViewPanel, false);
            int index = 0;
            // Content types other than the two cases add no cards, but the grid is still
            // repositioned.
            switch (_premiumPack.contentType) {
                case "hero_premium_pack":
                    foreach (int materialId in _premiumPack.prizes.Keys) {
                        HeroMaterialsStatic material = GameStateStatic.heroMaterialsStaticsDict[materialId];
                        PremiumPackOpeningItemCard materialCard = Controls.get<PremiumPackOpeningItemCard>(_grid.gameObject).SetMaterialAwardCard(material, _premiumPack.prizes[materialId]);
                        NGUITools.SetActive(materialCard.gameObject, true);
                        // Tooltip side depends on the column, with three cards per row. Indexes 0,
                        // 3 and 6 get Left, and indexes 2, 5 and 8 get Right. For example, index 5
                        // gives 5 % 3 = 2, so it is not Left, and (5 + 1) % 3 = 0, so it is Right.
                        // Indexes 1, 4 and 7 get no call.
                        if (index == 0 || (index >= 3 && index % 3 == 0)) {
                            materialCard.SetToolTip(PremiumPackOpeningItemCard.ToolTipDirection.Left);
                        }
                        if ((index + 1) % 3 == 0 || index == 2) {
                            materialCard.SetToolTip(PremiumPackOpeningItemCard.ToolTipDirection.Right);
                        }
                        index++;
                    }
                    break;
                case "runes_premium_pack":
                    foreach (int runeId in _premiumPack.prizes.Keys) {
                        Runes Rune = GameStateStatic.runesDict[runeId];
                        PremiumPackOpeningItemCard runeCard = Controls.get<PremiumPackOpeningItemCard>(_grid.gameObject).SetRuneAwardCard(Rune, _premiumPack.prizes[runeId]);
                        NGUITools.SetActive(runeCard.gameObject, true);
                        if (index == 0 || (index >= 3 && index % 3 == 0)) {
                            runeCard.SetToolTip(PremiumPackOpeningItemCard.ToolTipDirection.Left);
                        }
                        if ((index + 1) % 3 == 0 || index == 2) {
                            runeCard.SetToolTip(PremiumPackOpeningItemCard.ToolTipDirection.Right);
                        }
                        index++;
                    }
                    break;
            }

            _grid.Reposition();
            // Up to 5 prizes are centred in the scroll view. With 6 or more, the content is pinned
            // to the left edge. ResetPosition then applies the chosen pivot.
            if (_premiumPack.prizes.Count > 5) {
                goScrollView.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Left;
            } else {
                goScrollView.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Center;
            }
            goScrollView.GetComponent<UIScrollView>().ResetPosition();
        }

        protected string getPacksCountLabelText(ManagedLabel mLabel) {
            // A packsCount of 3 produces "x3".
            return "x" + _premiumPack.packsCount;
        }

        protected string getOneContentItemCountText(ManagedLabel mLabel) {
            return "x" + _singleAwardItemsCount.ToString();
        }

        /// <summary>
        /// Handler for the take button: it closes the popup through HideControl, which also removes
        /// the cards.
        /// </summary>
        protected bool takeButtonClick(GameObject go) {            
            HideControl();
            return true;
        }

        public void prepareItemsGrid() {            
            _grid = goItemsGrid.GetComponent<UIGrid>();
            // With hideInactive off, NGUI's GetChildList also returns inactive children, so
            // inactive leftover cards are removed too. The setting is restored before clear.
            _grid.hideInactive = false;
            var gridChildren = _grid.GetChildList();
            foreach (var entry in gridChildren) {
                Control control = entry.GetComponent<Control>();
                if (control != null) {
                    control.RemoveControl();
                }
            }
            _grid.hideInactive = true;
            _grid.clear();
        }
    }
}
