namespace BTS.Testing.TraceMonitor.BizUnitSteps.TraceControlAgent {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="TraceControlAgent.ITraceControlService")]
    public interface ITraceControlService {
        
        [OperationContractAttribute(Action="http://tempuri.org/ITraceControlService/Start", ReplyAction="http://tempuri.org/ITraceControlService/StartResponse")]
        void Start();
        
        [OperationContractAttribute(Action="http://tempuri.org/ITraceControlService/Stop", ReplyAction="http://tempuri.org/ITraceControlService/StopResponse")]
        void Stop();
    }
}
