namespace Shared.MivaLin.Contracts.Model{public class CustomerNotFoundInterventionResultContract : AbstractInterventionResultContract{}}
