/*
 * Keeps three values for the reasons screen: the list of override reasons, whether the user has
 * picked one, and the picked reason. Selecting a row clears every reason's isSelected flag, marks
 * the chosen one and raises a notification on the list. Clear resets all three without
 * notifications. Saved state writes and reads the list, the flag and the selection in one fixed
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using com.mivalin.client.api;

using static com.mivalin.client.api.Serializable;

namespace Shared
{
    public class ValidationOverrideReasonsListModelInspector : BaseLifecycleModelInspector, IValidationOverrideReasonsListModelInspector
    {
        List<ReasonType> _reasons;
        public List<ReasonType> Reasons
        {
            get => _reasons;
            set
            {
                _reasons = value;
                RaisePropertyChanged(nameof(Reasons));
            }
        }

        bool _userSelectedReason;
        public bool UserSelectedReason
        {
            get => _userSelectedReason;
            set
            {
                _userSelectedReason = value;
                RaisePropertyChanged(() => UserSelectedReason);
            }
        }
        public ReasonType SelectedReason { get; set; }

        /// <summary>
        /// position must be a valid index into Reasons, or the indexer throws after every flag has
        /// already been cleared. For example, with three reasons and position 1, the first and
        /// third end up unselected and the second becomes SelectedReason.
        /// </summary>
        public void reasonSelected(int position)
        {
            // The user flag is raised even when Reasons is null and nothing else changes.
            if (!_userSelectedReason)
            {
                UserSelectedReason = true;
            }
            if (Reasons == null)
            {
                return;
            }
            foreach (ReasonType reasonType in Reasons)
            {
                // Null entries are skipped, and a null at the chosen position leaves
                // SelectedReason null.
                if (reasonType != null)
                {
                    reasonType.isSelected = false;
                }
            }
            SelectedReason = Reasons[position];
            if (SelectedReason != null)
            {
                SelectedReason.isSelected = true;
            }
            // The list instance itself is unchanged, so this explicit notification is what tells
            // bound views that the item flags moved.
            RaisePropertyChanged(() => Reasons);
        }

        #region IBaseLifecycleModelInspector implementation
        public override void Clear()
        {
            base.Clear();
            SelectedReason = null;
            _userSelectedReason = false;
            _reasons = null;
        }
        #endregion

        #region ISavedStateOwner implementation
        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializableList(_reasons, flags);
            serializer.WriteBoolean(_userSelectedReason);
            serializer.WriteSerializable(SelectedReason, flags);
        }

        /// <summary>
        /// The reads mirror the write order in OnSaveState: list, flag, selection.
        /// </summary>
        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _reasons = deserializer.ReadDeserializableList<ReasonType>();
            _userSelectedReason = deserializer.ReadBoolean();
            SelectedReason = deserializer.ReadDeserializable<ReasonType>();
        }
        #endregion
    }
}
