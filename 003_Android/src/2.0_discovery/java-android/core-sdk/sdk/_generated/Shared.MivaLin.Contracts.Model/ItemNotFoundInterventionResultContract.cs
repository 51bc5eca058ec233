namespace Shared.MivaLin.Contracts.Model{public class ItemNotFoundInterventionResultContract : AbstractInterventionResultContract{}}
