namespace Shared.MivaLin.Contracts.Model{public class ProblematicItemsInterventionResultContract : AbstractInterventionResultContract{}}
