/*
 * Wraps the current operator user for role, name and id lookups, and chains the saved state of the
 * operator's store activities, orders, box lists and sampling. The dependent inspectors are
 * resolved when an instance is created. SaveState and RestoreState visit the user and then each
 * inspector in one fixed order.
 */
using System;
using System.Linq;
using Shared.MivaLin.Model;

namespace Shared
{
    public class OperatorModelInspector : IOperatorModelInspector, ISavedStateOwner
    {
        private User user;

        /// <summary>
        /// Field initializers run on every construction, and UserLifecycleManager builds a new
        /// instance per operator switch, so these are re-resolved each time.
        /// </summary>
        private IStoreActivityModelInspector storeActivityModelInspector
            = SmartResolver.GetInstance<IStoreActivityModelInspector>();

        private ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector
            = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();

        private IOrderListModelInspector orderListModelInspector
            = SmartResolver.GetInstance<IOrderListModelInspector>();

        private ISelectedOrderHeaderModelInspector selectedOrderHeaderModelInspector
            = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();

        private IOperatorBoxListModelInspector waveListModelInspector
            = SmartResolver.GetInstance<IOperatorBoxListModelInspector>();

        private IOperatorBoxModelInspector selectedWaveModelInspector
            = SmartResolver.GetInstance<IOperatorBoxModelInspector>();

        private ISamplingLifecycleManager samplingLifecycleManager
            = SmartResolver.GetInstance<ISamplingLifecycleManager>();

        public void SetUser(User user)
        {
            this.user = user;
        }

        /// <summary>
        /// No user, or a null or empty role list, gives false. Otherwise it is a plain membership
        /// test: roles {Admin} queried for Sampler gives false.
        /// </summary>
        public bool HasRole(Role role)
        {
            if(user == null)
            {
                return false;
            }

            if (user.systemRoles == null || user.systemRoles.Count == 0)
            {
                return false;
            }

            return user.systemRoles.Contains(role);
        }

        public string GetOperatorName()
        {
            // Empty string both when there is no user and when the user's name is null.
            return user?.name != null ? user.name : "";
        }

        public long? GetOperatorId()
        {
            return user?.id;
        }

        public void SaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializable(user, flags);
            storeActivityModelInspector.SaveState(serializer, flags);
            selectedStoreActivityModelInspector.SaveState(serializer, flags);
            orderListModelInspector.SaveState(serializer, flags);
            selectedOrderHeaderModelInspector.SaveState(serializer, flags);
            waveListModelInspector.SaveState(serializer, flags);
            selectedWaveModelInspector.SaveState(serializer, flags);
            // The sampling manager may be unresolved, in which case nothing is written.
            // RestoreState skips it the same way, so the stream lines up only if resolution
            // matches at save and restore time.
            samplingLifecycleManager?.SaveState(serializer, flags);
        }

        public void RestoreState(IDeserializer deserializer)
        {
            // Reads the user and then the inspectors in the exact order SaveState wrote them.
            user = deserializer.ReadDeserializable<User>();
            storeActivityModelInspector.RestoreState(deserializer);
            selectedStoreActivityModelInspector.RestoreState(deserializer);
            orderListModelInspector.RestoreState(deserializer);
            selectedOrderHeaderModelInspector.RestoreState(deserializer);
            waveListModelInspector.RestoreState(deserializer);
            selectedWaveModelInspector.RestoreState(deserializer);
            samplingLifecycleManager?.RestoreState(deserializer);
        }
    }
}
