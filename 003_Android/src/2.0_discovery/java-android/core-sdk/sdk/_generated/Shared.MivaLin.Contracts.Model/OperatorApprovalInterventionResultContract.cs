namespace Shared.MivaLin.Contracts.Model{public class OperatorApprovalInterventionResultContract : AbstractInterventionResultContract{}}
