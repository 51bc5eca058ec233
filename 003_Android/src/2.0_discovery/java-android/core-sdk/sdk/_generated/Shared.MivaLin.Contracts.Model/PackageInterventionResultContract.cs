namespace Shared.MivaLin.Contracts.Model{public class PackageInterventionResultContract : AbstractInterventionResultContract{public PackageInterventionResultContract(){}}}
