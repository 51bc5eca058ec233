namespace Shared.MivaLin.Contracts.Model{public class TrackedShopperInterventionResultContract : AbstractInterventionResultContract{}}
