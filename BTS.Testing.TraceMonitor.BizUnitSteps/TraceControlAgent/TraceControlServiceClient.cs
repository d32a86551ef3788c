namespace BTS.Testing.TraceMonitor.BizUnitSteps.TraceControlAgent {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TraceControlServiceClient : System.ServiceModel.ClientBase<ITraceControlService>, ITraceControlService {
        
        // The endpoint comes from the running process's config, under the contract
        // TraceControlAgent.ITraceControlService.
        public TraceControlServiceClient() {
        }
        
        public void Start() {
            base.Channel.Start();
        }
        
        public void Stop() {
            base.Channel.Stop();
        }
    }
}
