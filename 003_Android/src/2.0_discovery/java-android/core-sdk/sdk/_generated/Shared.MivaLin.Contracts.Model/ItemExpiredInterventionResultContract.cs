namespace Shared.MivaLin.Contracts.Model{public class ItemExpiredInterventionResultContract : AbstractInterventionResultContract{}}
