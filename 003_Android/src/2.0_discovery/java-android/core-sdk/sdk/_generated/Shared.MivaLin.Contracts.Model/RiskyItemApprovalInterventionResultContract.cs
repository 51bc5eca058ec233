namespace Shared.MivaLin.Contracts.Model{public class RiskyItemApprovalInterventionResultContract : AbstractInterventionResultContract{}}
