/*
 * Tracks whether the app is used by an operator or a customer and answers role and identity
 * questions for the operator case. SwitchUser with a user creates a fresh operator inspector.
 * SwitchUser with null falls back to customer; when leaving operator mode it first resets the
 * transaction operator and clears a set of resolved operator-side inspectors. After every switch
 * the resulting type is pushed to the transaction lifecycle manager. Saved state is the user type,
 * then operator state only for operators, then transaction state, and RestoreState reads it back
 * in that order.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class UserLifecycleManager : IUserLifecycleManager, ISavedStateOwner
    {
        private LifecycleUserType userType;
        private IOperatorModelInspector operatorModelInspector;
        /// <summary>
        /// The field initializer runs before the constructor body, so the SwitchUser(null) call
        /// there can already use it.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager
            = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public UserLifecycleManager()
        {
            // Starts as customer; the cleanup branch checks userType, which still holds the enum's
            // default value at this point.
            SwitchUser(null);
        }

        /// <summary>
        /// Factory used by both SwitchUser and RestoreState; a subclass can override it to supply
        /// another inspector.
        /// </summary>
        protected virtual IOperatorModelInspector createOperatorModelInspector()
        {
            return new OperatorModelInspector();
        }

        public void SwitchUser(User user)
        {
            if (user != null)
            {
                // Operator:
                operatorModelInspector = createOperatorModelInspector();
                // A new inspector is made on every operator switch, so going from one operator to
                // another replaces the old inspector without running the customer-side cleanup.
                operatorModelInspector.SetUser(user);
                SetUserType(LifecycleUserType.Operator);
            }
            else
            {
                // Customer:
                if (userType == LifecycleUserType.Operator)
                {
                    // Runs only on an operator-to-customer transition. Calls with ?. tolerate a
                    // missing registration, while the others expect the resolver to return an
                    // instance.
                    transactionLifecycleManager.ResetOperator();
                    SmartResolver.GetInstance<IRemoteDeviceModelInspector>()?.Exit();
                    SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
                    SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
                    SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Clear();
                    SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
                    SmartResolver.GetInstance<IDepartmentsModelInspector>()?.Clear();
                    SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>().Clear();
                    SmartResolver.GetInstance<IOrderListModelInspector>().Clear();
                    SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().Clear();
                    SmartResolver.GetInstance<IStoreActivityModelInspector>().Clear();
                }

                // Detaches the user from the old inspector before dropping it.
                operatorModelInspector?.SetUser(null);
                operatorModelInspector = null;
                SetUserType(LifecycleUserType.Customer);
            }

            transactionLifecycleManager.SetUserType(userType);
        }

        /// <summary>
        /// Only assigns; the equality check has no other effect.
        /// </summary>
        private void SetUserType(LifecycleUserType type)
        {
            if (userType != type)
            {
                userType = type;
            }
        }

        public LifecycleUserType GetUserType()
        {
            return userType;
        }

        /// <summary>
        /// The user-type check short-circuits, so the inspector is touched only in operator mode,
        /// where SwitchUser or RestoreState has set it.
        /// </summary>
        public bool IsAdmin()
        {
            return userType == LifecycleUserType.Operator &&
                   operatorModelInspector.HasRole(Role.Admin);
        }

        public bool IsSampler()
        {
            return userType == LifecycleUserType.Operator &&
                   operatorModelInspector.HasRole(Role.Sampler);
        }

        public bool IsSupervisor()
        {
            return userType == LifecycleUserType.Operator &&
                   operatorModelInspector.HasRole(Role.Supervisor);
        }

        /// <summary>
        /// Null for customers, and also null when the operator inspector holds no user.
        /// </summary>
        public long? GetOpertorId()
        {
            if (userType == LifecycleUserType.Operator)
            {
                return operatorModelInspector?.GetOperatorId();
            }

            return null;
        }

        public string GetOperatorName()
        {
            if (userType == LifecycleUserType.Operator)
            {
                return operatorModelInspector.GetOperatorName();
            }

            return "";
        }

        /// <summary>
        /// For operators the precedence is: sampling BU configuration if present, else the
        /// transaction manager's, else the selected store activity's. Customers get the transaction
        /// manager's value even when it is null.
        /// </summary>
        public SmartBUConfiguration GetBUConfiguration() {
            SmartBUConfiguration buConfig = transactionLifecycleManager.GetBUConfiguration();

            if(userType == LifecycleUserType.Operator) {
                SmartBUConfiguration samplingBUCOnfig =  SmartResolver.GetInstance<ISamplingLifecycleManager>()?.GetSelectedBUConfiguration();
                if (samplingBUCOnfig!=null){
                    buConfig = samplingBUCOnfig;
                }else if (buConfig == null) {
                    buConfig = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().GetSelectedBUConfiguration();
                } 
            }

            return buConfig;
        }

        public void Reset()
        {
            // Resetting transactions first means the following SwitchUser(null) pushes the
            // customer type into a freshly reset manager.
            transactionLifecycleManager.Reset();
            SwitchUser(null);
        }

        public void SaveState(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(userType);

            if (userType == LifecycleUserType.Operator)
            {
                operatorModelInspector.SaveState(serializer, flags);
            }

            transactionLifecycleManager.SaveState(serializer, flags);
        }

        /// <summary>
        /// Mirrors SaveState: operator state is read only when the restored type is operator,
        /// otherwise the inspector field keeps its current value.
        /// </summary>
        public void RestoreState(IDeserializer deserializer)
        {
            userType = deserializer.ReadEnum<LifecycleUserType>();

            if (userType == LifecycleUserType.Operator)
            {
                operatorModelInspector = createOperatorModelInspector();
                operatorModelInspector.RestoreState(deserializer);
            }

            transactionLifecycleManager.RestoreState(deserializer);
        }
    }
}
