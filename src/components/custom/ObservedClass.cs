using System;
using dalbelix.components;
using UnityEngine;

namespace dalbelix.components.custom
{
    public class ObservedClass<TEntity>
    {
        /// <summary>
        /// Starts with an empty handler so raising the event never needs a null check.
        /// </summary>
        public event Action OnUpdated = () => { };

        private TEntity _entity;
        private Control _control;

        public TEntity Value
        {
            set
            {
                // Raises OnUpdated on every assignment, even when the value is unchanged.
                _entity = value;
                OnUpdated();
            }
            get { return _entity; }
        }

        /// <summary>
        /// Устанавливает подписку обновления переданного геймконтрола при событиии изменения значения переменной
        /// </summary>
        public void SetUpdateControl(Control control)
        {
            _control = control;
            OnUpdated += ObservedClass_OnUpdated;
        }

        /// <summary>
        /// Обновление контрола
        /// </summary>
        private void ObservedClass_OnUpdated()
        {
            // Controls that are not visible are skipped and are not refreshed later.
            if (_control != null && _control.controlState == ControlState.Visible)
                _control.UpdateControl();
        }

        /// <summary>
        /// Отменяет подписку на обновление переданного геймконтрола
        /// </summary>
        public void DisableUpdateControl()
        {
            OnUpdated -= ObservedClass_OnUpdated;
        }
    }
}
