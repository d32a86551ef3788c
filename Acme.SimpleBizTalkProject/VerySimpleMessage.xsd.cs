namespace Acme.SimpleBizTalkProject {
    
    
    /// <summary>
    /// Schema of the message whose root is Root in http://Acme.SimpleBizTalkProject.VerySimpleMessage;
    /// BranchToTake, an int, is distinguished so orchestrations can read it.
    /// </summary>
    [global::Microsoft.XLANGs.BaseTypes.DistinguishedFieldAttribute(typeof(System.Int32), "BranchToTake", @"/*[local-name()='Root' and namespace-uri()='http://Acme.SimpleBizTalkProject.VerySimpleMessage']/*[local-name()='BranchToTake' and namespace-uri()='']")]
    [System.Serializable()]
    public sealed class VerySimpleMessage {
    }
}
