/*
 * Shows a hero material on a report with its image, a background glow chosen by the material's
 * FType, and optional name and count labels. SetMaterial stores the material and count and sets
 * both sprites. The label text methods read them back, so SetMaterial must run before any label is
 * read.
 */
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.ui.reports
{
    public class ReportHeaderMaterialCard : Control
    {
        [SerializeField]
        private UISprite spriteColliderMaterialImage;
        [SerializeField]
        private GameObject goGlow;

        private HeroMaterialsStatic _material;
        private int _count;

        public override ControlType getType()
        {
            return ControlType.SliderCard;
        }

        #region SET
        public ReportHeaderMaterialCard SetMaterial(HeroMaterialsStatic material, int count = 0)
        {
            _material = material;
            _count = count;
            KHAWUIHelper.setControlImage(spriteColliderMaterialImage, _material.Image);
            KHAWUIHelper.setItemBGImage(goGlow.GetComponent<UISprite>(), _material.FType, true);
            return this;
        }
        #endregion

        #region Texts
        private string getMaterialNameLabelText(ManagedLabel mLabel)
        {
            if (_material.Id < 1)
            {
                return null;
            }
            return _material.GetName() + "\n(" + _material.GetTypeName() + ")";
        }

        /// <summary>
        /// A count below 1, including the default 0, or a material id below 1 yields null;
        /// otherwise e.g. count 5 gives "x5".
        /// </summary>
        private string getMaterialCountLabelText(ManagedLabel mLabel)
        {
            if (_material.Id < 1 || _count < 1)
            {
                return null;
            }
            return "x" + _count;
        }
        #endregion
    }
}
