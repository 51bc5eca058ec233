namespace Shared.MivaLin.Contracts.Model{public class NotificationInterventionResultContract : AbstractInterventionResultContract{}}
