/*
 * Runs one orchestration as a resumable state machine. The static constructor builds the shared
 * port, tracking and progress tables, and each instance gets two segments that the engine calls
 * again and again, each resuming at its saved Progress value. segment0 creates the Rcv_Input port
 * and its activation subscription, fills slot 1, starts segment1 and blocks until segment1 reports
 * back, then closes up and commits. segment1 receives the message, traces in, tests BranchToTake
 * against 1, 2 and 3 with a fallback path, logs the value, traces out and commits its scope.
 */
#define TRACE

namespace Acme.SimpleBizTalkProject {
    
    
    /// <summary>
    /// The attributes register the type with the engine. There is one port, Rcv_Input, which the
    /// service implements with type PortType_1, and one static subscription on its Operation_1 with
    /// the activation flag set. There are no called, invoked or exec'd services. The subscription
    /// values are repeated by hand in StaticSubscriptionsInformation, and the port name in the port
    /// table, so renaming the port or operation means changing all of them together.
    /// </summary>
    [global::Microsoft.XLANGs.BaseTypes.BPELExportable(false)]
    [global::Microsoft.XLANGs.BaseTypes.Service(global::Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, global::Microsoft.XLANGs.BaseTypes.EXLangSServiceInfo.eNone)]
    [global::Microsoft.XLANGs.BaseTypes.StaticSubscription(0, "Rcv_Input", "Operation_1", -1, -1, true)]
    [global::Microsoft.XLANGs.BaseTypes.ServiceCallTree(new System.Type[] {}, new System.Type[] {}, new System.Type[] {})]
    [global::Microsoft.XLANGs.BaseTypes.ServicePorts(new global::Microsoft.XLANGs.BaseTypes.EXLangSParameter[] {
            global::Microsoft.XLANGs.BaseTypes.EXLangSParameter.ePM_1 | global::Microsoft.XLANGs.BaseTypes.EXLangSParameter.eImplements}, new System.Type[] {
            typeof(global::Acme.SimpleBizTalkProject.PortType_1)}, new string[] {
            "Rcv_Input"}, new System.Type[] {
            null})]
    [global::System.SerializableAttribute()]
    internal sealed class SimpleOrchestration : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {
        
        // XML that lists the shapes of the body in order and gives tracking metadata for each one.
        // Its ShapeID values are the same ids used in the Location entries of the static
        // constructor, and the message info ties the receive shape to the input message and its
        // schema. Adding, removing or reordering a shape in segment1 without updating both this
        // string and the location table leaves them describing different shapes.
        private const string _symInfo = @"
<XsymFile>
<ProcessFlow xmlns:om='http://schemas.microsoft.com/BizTalk/2003/DesignerData'>      <shapeType>RootShape</shapeType>      <ShapeID>24c68d84-3d8a-4e57-937d-394f8dc4859b</ShapeID>      
<children>                          
<ShapeInfo>      <shapeType>ReceiveShape</shapeType>      <ShapeID>f6c60564-e886-499f-930a-57d437a6ff96</ShapeID>      <ParentLink>ServiceBody_Statement</ParentLink>                <shapeText>Rcv Message</shapeText>                  
<children>                </children>
  </ShapeInfo>
                            
<ShapeInfo>      <shapeType>VariableAssignmentShape</shapeType>      <ShapeID>864a99bb-5f1a-4da9-beec-ce7e9e9bf454</ShapeID>      <ParentLink>ServiceBody_Statement</ParentLink>                <shapeText>Trace In</shapeText>                  
<children>                </children>
  </ShapeInfo>
                            
<ShapeInfo>      <shapeType>DecisionShape</shapeType>      <ShapeID>4ec694b2-d137-45c4-8871-98d912ba4145</ShapeID>      <ParentLink>ServiceBody_Statement</ParentLink>                <shapeText>Which Way?</shapeText>                  
<children>                          
<ShapeInfo>      <shapeType>DecisionBranchShape</shapeType>      <ShapeID>731f35ee-2634-4288-aec2-a6c1a45baee7</ShapeID>      <ParentLink>ReallyComplexStatement_Branch</ParentLink>                <shapeText>1</shapeText>                  
<children>                          
<ShapeInfo>      <shapeType>VariableAssignmentShape</shapeType>      <ShapeID>24e3a681-c2f0-464d-90d6-f5613e74b379</ShapeID>      <ParentLink>ComplexStatement_Statement</ParentLink>                <shapeText>Trace</shapeText>                  
<children>                </children>
  </ShapeInfo>
                  </children>
  </ShapeInfo>
                            
<ShapeInfo>      <shapeType>DecisionBranchShape</shapeType>      <ShapeID>02aaa87c-da5d-4f6a-a7f3-a2720aa62e55</ShapeID>      <ParentLink>ReallyComplexStatement_Branch</ParentLink>                <shapeText>2</shapeText>                  
<children>                          
<ShapeInfo>      <shapeType>VariableAssignmentShape</shapeType>      <ShapeID>8e43f558-09e9-44b7-94da-fef43f629b37</ShapeID>      <ParentLink>ComplexStatement_Statement</ParentLink>                <shapeText>Trace</shapeText>                  
<children>                </children>
  </ShapeInfo>
                  </children>
  </ShapeInfo>
                            
<ShapeInfo>      <shapeType>DecisionBranchShape</shapeType>      <ShapeID>8d7b2e94-57a3-47b4-ac19-15a593fc0ba5</ShapeID>      <ParentLink>ReallyComplexStatement_Branch</ParentLink>                <shapeText>3</shapeText>                  
<children>                          
<ShapeInfo>      <shapeType>VariableAssignmentShape</shapeType>      <ShapeID>5e95c858-e70f-4109-b239-f5b39aadd588</ShapeID>      <ParentLink>ComplexStatement_Statement</ParentLink>                <shapeText>Trace</shapeText>                  
<children>                </children>
  </ShapeInfo>
                  </children>
  </ShapeInfo>
                            
<ShapeInfo>      <shapeType>DecisionBranchShape</shapeType>      <ShapeID>f7be5a79-b68c-451a-be0e-beb14ab08226</ShapeID>      <ParentLink>ReallyComplexStatement_Branch</ParentLink>                <shapeText>Else</shapeText>                  
<children>                          
<ShapeInfo>      <shapeType>VariableAssignmentShape</shapeType>      <ShapeID>c35548b3-b23c-412e-8675-ba33adbb993e</ShapeID>      <ParentLink>ComplexStatement_Statement</ParentLink>                <shapeText>Trace</shapeText>                  
<children>                </children>
  </ShapeInfo>
                  </children>
  </ShapeInfo>
                  </children>
  </ShapeInfo>
                            
<ShapeInfo>      <shapeType>VariableAssignmentShape</shapeType>      <ShapeID>26f530ca-853c-485f-84d9-7a7a484bd978</ShapeID>      <ParentLink>ServiceBody_Statement</ParentLink>                <shapeText>Trace</shapeText>                  
<children>                </children>
  </ShapeInfo>
                  </children>
  </ProcessFlow><Metadata>

<TrkMetadata>
<ActionName>'SimpleOrchestration'</ActionName><IsAtomic>0</IsAtomic><Line>163</Line><Position>14</Position><ShapeID>'e211a116-cb8b-44e7-a052-0de295aa0001'</ShapeID>
</TrkMetadata>

<TrkMetadata>
<Line>172</Line><Position>22</Position><ShapeID>'f6c60564-e886-499f-930a-57d437a6ff96'</ShapeID>
<Messages>
	<MsgInfo><name>input</name><part>part</part><schema>Acme.SimpleBizTalkProject.VerySimpleMessage</schema><direction>Out</direction></MsgInfo>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>174</Line><Position>26</Position><ShapeID>'864a99bb-5f1a-4da9-beec-ce7e9e9bf454'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>177</Line><Position>13</Position><ShapeID>'4ec694b2-d137-45c4-8871-98d912ba4145'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>180</Line><Position>119</Position><ShapeID>'24e3a681-c2f0-464d-90d6-f5613e74b379'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>185</Line><Position>119</Position><ShapeID>'8e43f558-09e9-44b7-94da-fef43f629b37'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>190</Line><Position>119</Position><ShapeID>'5e95c858-e70f-4109-b239-f5b39aadd588'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>195</Line><Position>119</Position><ShapeID>'c35548b3-b23c-412e-8675-ba33adbb993e'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>

<TrkMetadata>
<Line>198</Line><Position>114</Position><ShapeID>'26f530ca-853c-485f-84d9-7a7a484bd978'</ShapeID>
<Messages>
</Messages>
</TrkMetadata>
</Metadata>
</XsymFile>";
        
        // Model XML returned by odXml. Its Receive, VariableAssignment and DecisionBranch elements
        // carry the same port name, TraceIn, TraceInfo and TraceOut calls and BranchToTake tests
        // that segment1 runs. Its variable and message declarations match the two fields of
        // __SimpleOrchestration_1. A change to the body code should be mirrored here, or the two
        // descriptions drift apart.
        private const string _symODXML = @"
<?xml version='1.0' encoding='utf-8' standalone='yes'?>
<om:MetaModel MajorVersion='1' MinorVersion='3' Core='2b131234-7959-458d-834f-2dc0769ce683' ScheduleModel='66366196-361d-448d-976f-cab5e87496d2' xmlns:om='http://schemas.microsoft.com/BizTalk/2003/DesignerData'>
    <om:Element Type='Module' OID='40e65887-3238-4cae-b1ed-85586cb91c2f' LowerBound='1.1' HigherBound='51.1'>
        <om:Property Name='ReportToAnalyst' Value='True' />
        <om:Property Name='Name' Value='Acme.SimpleBizTalkProject' />
        <om:Property Name='Signal' Value='False' />
        <om:Element Type='PortType' OID='fb6242a9-7d2c-43fe-b925-8013a591a541' ParentLink='Module_PortType' LowerBound='4.1' HigherBound='11.1'>
            <om:Property Name='Synchronous' Value='False' />
            <om:Property Name='TypeModifier' Value='Internal' />
            <om:Property Name='ReportToAnalyst' Value='True' />
            <om:Property Name='Name' Value='PortType_1' />
            <om:Property Name='Signal' Value='False' />
            <om:Element Type='OperationDeclaration' OID='ec58e92a-5115-4c48-98b3-f1002a3f247a' ParentLink='PortType_OperationDeclaration' LowerBound='6.1' HigherBound='10.1'>
                <om:Property Name='OperationType' Value='OneWay' />
                <om:Property Name='ReportToAnalyst' Value='True' />
                <om:Property Name='Name' Value='Operation_1' />
                <om:Property Name='Signal' Value='False' />
                <om:Element Type='MessageRef' OID='f745e805-8232-4bef-9d54-a463c9f0a233' ParentLink='OperationDeclaration_RequestMessageRef' LowerBound='8.13' HigherBound='8.30'>
                    <om:Property Name='Ref' Value='Acme.SimpleBizTalkProject.VerySimpleMessage' />
                    <om:Property Name='ReportToAnalyst' Value='True' />
                    <om:Property Name='Name' Value='Request' />
                    <om:Property Name='Signal' Value='True' />
                </om:Element>
            </om:Element>
        </om:Element>
        <om:Element Type='ServiceDeclaration' OID='fa0f862b-663b-4801-98e6-cf6fc25eadbc' ParentLink='Module_ServiceDeclaration' LowerBound='11.1' HigherBound='50.1'>
            <om:Property Name='InitializedTransactionType' Value='False' />
            <om:Property Name='IsInvokable' Value='False' />
            <om:Property Name='TypeModifier' Value='Internal' />
            <om:Property Name='ReportToAnalyst' Value='True' />
            <om:Property Name='Name' Value='SimpleOrchestration' />
            <om:Property Name='Signal' Value='False' />
            <om:Element Type='VariableDeclaration' OID='391ea852-6206-448e-b572-ea2aa4a99bc5' ParentLink='ServiceDeclaration_VariableDeclaration' LowerBound='17.1' HigherBound='18.1'>
                <om:Property Name='UseDefaultConstructor' Value='False' />
                <om:Property Name='Type' Value='System.Guid' />
                <om:Property Name='ParamDirection' Value='In' />
                <om:Property Name='ReportToAnalyst' Value='True' />
                <om:Property Name='Name' Value='loggingToken' />
                <om:Property Name='Signal' Value='True' />
            </om:Element>
            <om:Element Type='MessageDeclaration' OID='562789ac-5f57-45fc-be40-14fa2edefc0b' ParentLink='ServiceDeclaration_MessageDeclaration' LowerBound='16.1' HigherBound='17.1'>
                <om:Property Name='Type' Value='Acme.SimpleBizTalkProject.VerySimpleMessage' />
                <om:Property Name='ParamDirection' Value='In' />
                <om:Property Name='ReportToAnalyst' Value='True' />
                <om:Property Name='Name' Value='input' />
                <om:Property Name='Signal' Value='True' />
            </om:Element>
            <om:Element Type='ServiceBody' OID='24c68d84-3d8a-4e57-937d-394f8dc4859b' ParentLink='ServiceDeclaration_ServiceBody'>
                <om:Property Name='Signal' Value='False' />
                <om:Element Type='Receive' OID='f6c60564-e886-499f-930a-57d437a6ff96' ParentLink='ServiceBody_Statement' LowerBound='20.1' HigherBound='22.1'>
                    <om:Property Name='Activate' Value='True' />
                    <om:Property Name='PortName' Value='Rcv_Input' />
                    <om:Property Name='MessageName' Value='input' />
                    <om:Property Name='OperationName' Value='Operation_1' />
                    <om:Property Name='OperationMessageName' Value='Request' />
                    <om:Property Name='ReportToAnalyst' Value='True' />
                    <om:Property Name='Name' Value='Rcv Message' />
                    <om:Property Name='Signal' Value='True' />
                </om:Element>
                <om:Element Type='VariableAssignment' OID='864a99bb-5f1a-4da9-beec-ce7e9e9bf454' ParentLink='ServiceBody_Statement' LowerBound='22.1' HigherBound='25.1'>
                    <om:Property Name='Expression' Value='loggingToken = Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceIn();&#xD;&#xA;System.Diagnostics.Trace.WriteLine(&quot;This is a test&quot;);' />
                    <om:Property Name='ReportToAnalyst' Value='True' />
                    <om:Property Name='Name' Value='Trace In' />
                    <om:Property Name='Signal' Value='False' />
                </om:Element>
                <om:Element Type='Decision' OID='4ec694b2-d137-45c4-8871-98d912ba4145' ParentLink='ServiceBody_Statement' LowerBound='25.1' HigherBound='46.1'>
                    <om:Property Name='ReportToAnalyst' Value='True' />
                    <om:Property Name='Name' Value='Which Way?' />
                    <om:Property Name='Signal' Value='True' />
                    <om:Element Type='DecisionBranch' OID='731f35ee-2634-4288-aec2-a6c1a45baee7' ParentLink='ReallyComplexStatement_Branch' LowerBound='26.13' HigherBound='31.1'>
                        <om:Property Name='Expression' Value='input.BranchToTake == 1' />
                        <om:Property Name='IsGhostBranch' Value='True' />
                        <om:Property Name='ReportToAnalyst' Value='True' />
                        <om:Property Name='Name' Value='1' />
                        <om:Property Name='Signal' Value='True' />
                        <om:Element Type='VariableAssignment' OID='24e3a681-c2f0-464d-90d6-f5613e74b379' ParentLink='ComplexStatement_Statement' LowerBound='28.1' HigherBound='30.1'>
                            <om:Property Name='Expression' Value='Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(&quot;Chose branch &quot; + System.Convert.ToString(input.BranchToTake));' />
                            <om:Property Name='ReportToAnalyst' Value='True' />
                            <om:Property Name='Name' Value='Trace' />
                            <om:Property Name='Signal' Value='False' />
                        </om:Element>
                    </om:Element>
                    <om:Element Type='DecisionBranch' OID='02aaa87c-da5d-4f6a-a7f3-a2720aa62e55' ParentLink='ReallyComplexStatement_Branch' LowerBound='31.18' HigherBound='36.1'>
                        <om:Property Name='Expression' Value='input.BranchToTake == 2' />
                        <om:Property Name='IsGhostBranch' Value='True' />
                        <om:Property Name='ReportToAnalyst' Value='True' />
                        <om:Property Name='Name' Value='2' />
                        <om:Property Name='Signal' Value='True' />
                        <om:Element Type='VariableAssignment' OID='8e43f558-09e9-44b7-94da-fef43f629b37' ParentLink='ComplexStatement_Statement' LowerBound='33.1' HigherBound='35.1'>
                            <om:Property Name='Expression' Value='Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(&quot;Chose branch &quot; + System.Convert.ToString(input.BranchToTake));' />
                            <om:Property Name='ReportToAnalyst' Value='True' />
                            <om:Property Name='Name' Value='Trace' />
                            <om:Property Name='Signal' Value='False' />
                        </om:Element>
                    </om:Element>
                    <om:Element Type='DecisionBranch' OID='8d7b2e94-57a3-47b4-ac19-15a593fc0ba5' ParentLink='ReallyComplexStatement_Branch' LowerBound='36.18' HigherBound='41.1'>
                        <om:Property Name='Expression' Value='input.BranchToTake == 3' />
                        <om:Property Name='IsGhostBranch' Value='True' />
                        <om:Property Name='ReportToAnalyst' Value='True' />
                        <om:Property Name='Name' Value='3' />
                        <om:Property Name='Signal' Value='True' />
                        <om:Element Type='VariableAssignment' OID='5e95c858-e70f-4109-b239-f5b39aadd588' ParentLink='ComplexStatement_Statement' LowerBound='38.1' HigherBound='40.1'>
                            <om:Property Name='Expression' Value='Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(&quot;Chose branch &quot; + System.Convert.ToString(input.BranchToTake));' />
                            <om:Property Name='ReportToAnalyst' Value='True' />
                            <om:Property Name='Name' Value='Trace' />
                            <om:Property Name='Signal' Value='False' />
                        </om:Element>
                    </om:Element>
                    <om:Element Type='DecisionBranch' OID='f7be5a79-b68c-451a-be0e-beb14ab08226' ParentLink='ReallyComplexStatement_Branch'>
                        <om:Property Name='IsGhostBranch' Value='True' />
                        <om:Property Name='ReportToAnalyst' Value='True' />
                        <om:Property Name='Name' Value='Else' />
                        <om:Property Name='Signal' Value='False' />
                        <om:Element Type='VariableAssignment' OID='c35548b3-b23c-412e-8675-ba33adbb993e' ParentLink='ComplexStatement_Statement' LowerBound='43.1' HigherBound='45.1'>
                            <om:Property Name='Expression' Value='Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(&quot;Chose branch &quot; + System.Convert.ToString(input.BranchToTake));' />
                            <om:Property Name='ReportToAnalyst' Value='True' />
                            <om:Property Name='Name' Value='Trace' />
                            <om:Property Name='Signal' Value='False' />
                        </om:Element>
                    </om:Element>
                </om:Element>
                <om:Element Type='VariableAssignment' OID='26f530ca-853c-485f-84d9-7a7a484bd978' ParentLink='ServiceBody_Statement' LowerBound='46.1' HigherBound='48.1'>
                    <om:Property Name='Expression' Value='Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceOut();' />
                    <om:Property Name='ReportToAnalyst' Value='True' />
                    <om:Property Name='Name' Value='Trace' />
                    <om:Property Name='Signal' Value='True' />
                </om:Element>
            </om:Element>
            <om:Element Type='PortDeclaration' OID='136a3b58-2064-428c-b31f-80bf35acd73b' ParentLink='ServiceDeclaration_PortDeclaration' LowerBound='14.1' HigherBound='16.1'>
                <om:Property Name='PortModifier' Value='Implements' />
                <om:Property Name='Orientation' Value='Left' />
                <om:Property Name='PortIndex' Value='-1' />
                <om:Property Name='IsWebPort' Value='False' />
                <om:Property Name='OrderedDelivery' Value='False' />
                <om:Property Name='DeliveryNotification' Value='None' />
                <om:Property Name='Type' Value='Acme.SimpleBizTalkProject.PortType_1' />
                <om:Property Name='ParamDirection' Value='In' />
                <om:Property Name='ReportToAnalyst' Value='True' />
                <om:Property Name='Name' Value='Rcv_Input' />
                <om:Property Name='Signal' Value='True' />
                <om:Element Type='DirectBindingAttribute' OID='6f5d9639-6d73-4b39-a6db-b808a791d9f3' ParentLink='PortDeclaration_CLRAttribute' LowerBound='14.1' HigherBound='15.1'>
                    <om:Property Name='DirectBindingType' Value='MessageBox' />
                    <om:Property Name='Signal' Value='False' />
                </om:Element>
            </om:Element>
        </om:Element>
    </om:Element>
</om:MetaModel>
";
        
        // Matches the eInternal access given in the Service attribute on the class.
        public static readonly global::Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = global::Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
        
        // Read-only and false, in line with ExecedServicesTypes returning an empty list.
        public static readonly bool __execable = false;
        
        // Assigned once in the static constructor from a hash of this type, so every instance and
        // every read of UUID or ServiceId sees the same value.
        private static System.Guid _serviceId;
        
        // Volatile because the base class can set it from any instance while others read it; the
        // lock object below is shared by all instances of the type.
        private static volatile System.Guid[] _activationSubIds;
        
        // A single object for the whole type, handed out through StaleStateLock, so every instance
        // that locks on it contends on the same monitor.
        private static object _lockIdentity = new object();
        
        // No correlation types are declared, so CorrelationTypes hands out null rather than an
        // empty array, and callers must allow for that.
        private static global::Microsoft.XLANGs.Core.CorrelationType[] _correlationTypes = null;
        
        // Not set by the static constructor, so it starts as null until something assigns it
        // through ConvoySetGuids. Being static, one assignment is seen by all instances.
        private static System.Guid[] _convoySetIds;
        
        // Per-instance port. The static constructor finds this field by reflection using its exact
        // name and the NonPublic and Instance flags, so renaming it or making it public makes that
        // GetField call return null. segment0 creates it, and segment1 closes it and sets it back
        // to null after the single receive.
        [global::Microsoft.XLANGs.BaseTypes.PortAttribute(global::Microsoft.XLANGs.BaseTypes.EXLangSParameter.eImplements)]
        [global::Microsoft.XLANGs.BaseTypes.DirectBindingAttribute()]
        [global::Microsoft.XLANGs.Core.UserVariable("Rcv_Input")]
        internal global::Acme.SimpleBizTalkProject.PortType_1 Rcv_Input;
        
        // Holds exactly one PortInfo, built in the static constructor. PortInformation,
        // PortsInformation and StaticSubscriptionsInformation all read it, the last two through
        // index 0.
        public static global::Microsoft.XLANGs.Core.PortInfo[] _portInfo;
        
        // Eighteen tracking locations indexed by position. segment0 and segment1 pass entries
        // straight to FireEvent by index.
        public static global::Microsoft.XLANGs.RuntimeTypes.Location[] __eventLocations;
        
        // Seven shared event descriptors indexed by position. The end-of-receive event is built
        // separately in segment1 because it carries the message.
        public static global::Microsoft.XLANGs.RuntimeTypes.EventData[] __eventData;
        
        // Progress-to-location map for segment0, indexed by that segment's Progress value 0 to 4.
        public static int[] __progressLocation0;
        
        // Progress-to-location map for segment1, indexed by its Progress value 0 to 39.
        public static int[] __progressLocation1;
        
        // Outer index is the segment index and inner index is that segment's Progress. It is
        // returned to the engine through ProgressLocations.
        public static int[][] __progressLocations;
        
        // Starts false and is never set in this class.
        internal bool IsExeced = false;
        
        // Has an empty body and only carries a CallCompensation attribute, with an unknown setting
        // and empty name lists; calling it does nothing.
        [global::Microsoft.XLANGs.BaseTypes.CallCompensation(global::Microsoft.XLANGs.BaseTypes.EXLangSCallCompensationInfo.UNKNOWN, new string[] {}, new string[] {})]
        public static void __bodyProxy() {
        }
        
        // Static view of _serviceId, so the id can be read without an instance.
        public static System.Guid UUID {
            get {
                return _serviceId;
            }
        }
        
        // Delegates to UUID, so every instance reports the same id as the type.
        public override System.Guid ServiceId {
            get {
                return UUID;
            }
        }
        
        // Backed by a static field, so a value set through one instance replaces it for all.
        // segment0 reads element 0 when it builds the subscription wrapper, so the value must hold
        // at least one id before segment0 runs, or that read throws.
        protected override System.Guid[] ActivationSubGuids {
            get {
                return _activationSubIds;
            }
            set {
                _activationSubIds = value;
            }
        }
        
        // Returns the per-type lock object, never a per-instance one.
        protected override object StaleStateLock {
            get {
                return _lockIdentity;
            }
        }
        
        // True because the receive in segment1 activates a new instance, matching the activation
        // flag on the StaticSubscription attribute.
        protected override bool HasActivation {
            get {
                return true;
            }
        }
        
        // Fills all static tables once per type. The array indices here are used directly by
        // FireEvent calls in segment1, so the index order must not change without updating those
        // calls.
        static SimpleOrchestration() {
            // The service id is derived from the type itself, so it stays the same for every
            // instance of this type.
            _serviceId = Microsoft.XLANGs.Core.HashHelper.HashServiceType(typeof(SimpleOrchestration));
            // Sized for the single port. A second port would need a larger array, a matching
            // field, and entries in PortsInformation and StaticSubscriptionsInformation.
            global::Microsoft.XLANGs.Core.PortInfo[] _portInfo_0 = new global::Microsoft.XLANGs.Core.PortInfo[1];
            // Port 0 is the only port; PortsInformation and StaticSubscriptionsInformation both
            // read index 0 and would fail if this array were empty.
            _portInfo_0[0] = new global::Microsoft.XLANGs.Core.PortInfo(
                    new global::Microsoft.XLANGs.Core.OperationInfo[] {
                            global::Acme.SimpleBizTalkProject.PortType_1.Operation_1}, typeof(global::Acme.SimpleBizTalkProject.SimpleOrchestration).GetField("Rcv_Input", (global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance)), global::Microsoft.XLANGs.BaseTypes.Polarity.implements, false, global::Microsoft.XLANGs.Core.HashHelper.HashPort(typeof(SimpleOrchestration), "Rcv_Input"), null);
            _portInfo = _portInfo_0;
            // Each location pairs an index with a shape id; the true and false flags give a start
            // and an end entry for the same shape, such as entries 1 and 2 for the receive.
            global::Microsoft.XLANGs.RuntimeTypes.Location[] __Locs0 = new global::Microsoft.XLANGs.RuntimeTypes.Location[18];
            // Entries 0 and 5 share one id rather than pointing at a shape. segment1 fires index 0
            // for the body start and before the second and third branch tests, and index 5 for the
            // decision ends and the body end; segment0 also fires index 5 for the body end.
            __Locs0[0] = new global::Microsoft.XLANGs.RuntimeTypes.Location(0, "00000000-0000-0000-0000-000000000000", 1, true);
            __Locs0[1] = new global::Microsoft.XLANGs.RuntimeTypes.Location(1, "f6c60564-e886-499f-930a-57d437a6ff96", 1, true);
            __Locs0[2] = new global::Microsoft.XLANGs.RuntimeTypes.Location(2, "f6c60564-e886-499f-930a-57d437a6ff96", 1, false);
            __Locs0[3] = new global::Microsoft.XLANGs.RuntimeTypes.Location(3, "864a99bb-5f1a-4da9-beec-ce7e9e9bf454", 1, true);
            __Locs0[4] = new global::Microsoft.XLANGs.RuntimeTypes.Location(4, "864a99bb-5f1a-4da9-beec-ce7e9e9bf454", 1, false);
            __Locs0[5] = new global::Microsoft.XLANGs.RuntimeTypes.Location(5, "00000000-0000-0000-0000-000000000000", 1, false);
            // Index 6 and index 15 are the start and end of the decision shape. The eight entries
            // between them are the start and end pairs of the four branch assignments, in branch
            // order 1, 2, 3, then the fallback path.
            __Locs0[6] = new global::Microsoft.XLANGs.RuntimeTypes.Location(6, "4ec694b2-d137-45c4-8871-98d912ba4145", 1, true);
            __Locs0[7] = new global::Microsoft.XLANGs.RuntimeTypes.Location(7, "24e3a681-c2f0-464d-90d6-f5613e74b379", 1, true);
            __Locs0[8] = new global::Microsoft.XLANGs.RuntimeTypes.Location(8, "24e3a681-c2f0-464d-90d6-f5613e74b379", 1, false);
            __Locs0[9] = new global::Microsoft.XLANGs.RuntimeTypes.Location(9, "8e43f558-09e9-44b7-94da-fef43f629b37", 1, true);
            __Locs0[10] = new global::Microsoft.XLANGs.RuntimeTypes.Location(10, "8e43f558-09e9-44b7-94da-fef43f629b37", 1, false);
            __Locs0[11] = new global::Microsoft.XLANGs.RuntimeTypes.Location(11, "5e95c858-e70f-4109-b239-f5b39aadd588", 1, true);
            __Locs0[12] = new global::Microsoft.XLANGs.RuntimeTypes.Location(12, "5e95c858-e70f-4109-b239-f5b39aadd588", 1, false);
            __Locs0[13] = new global::Microsoft.XLANGs.RuntimeTypes.Location(13, "c35548b3-b23c-412e-8675-ba33adbb993e", 1, true);
            __Locs0[14] = new global::Microsoft.XLANGs.RuntimeTypes.Location(14, "c35548b3-b23c-412e-8675-ba33adbb993e", 1, false);
            __Locs0[15] = new global::Microsoft.XLANGs.RuntimeTypes.Location(15, "4ec694b2-d137-45c4-8871-98d912ba4145", 1, false);
            // The last pair, 16 and 17, belongs to the TraceOut assignment that runs after the
            // decision.
            __Locs0[16] = new global::Microsoft.XLANGs.RuntimeTypes.Location(16, "26f530ca-853c-485f-84d9-7a7a484bd978", 1, true);
            __Locs0[17] = new global::Microsoft.XLANGs.RuntimeTypes.Location(17, "26f530ca-853c-485f-84d9-7a7a484bd978", 1, false);
            __eventLocations = __Locs0;
            // Shared event data: index 2 and 3 mark the start and end of an expression, index 4
            // and 5 the start and end of the decision, index 0 and 6 the start and end of the
            // body.
            global::Microsoft.XLANGs.RuntimeTypes.EventData[] __ed0 = new global::Microsoft.XLANGs.RuntimeTypes.EventData[7];
            __ed0[0] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.Start | global::Microsoft.XLANGs.RuntimeTypes.Operation.Body);
            // The matching end-of-receive descriptor is not kept here. segment1 builds it fresh in
            // case 4 so that it can attach the received message and the port name.
            __ed0[1] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.Start | global::Microsoft.XLANGs.RuntimeTypes.Operation.Receive);
            __ed0[2] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.Start | global::Microsoft.XLANGs.RuntimeTypes.Operation.Expression);
            __ed0[3] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.End | global::Microsoft.XLANGs.RuntimeTypes.Operation.Expression);
            __ed0[4] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.Start | global::Microsoft.XLANGs.RuntimeTypes.Operation.If);
            __ed0[5] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.End | global::Microsoft.XLANGs.RuntimeTypes.Operation.If);
            __ed0[6] = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.End | global::Microsoft.XLANGs.RuntimeTypes.Operation.Body);
            __eventData = __ed0;
            // Five entries, with only indices 3 and 4 set; the rest default to zero.
            int[] __pl0 = new int[5];
            // Progress 3 and 4 of segment0 both map to location 5, the entry segment0 fires for
            // the body end in its case 3. Progress 0 to 2 map to location 0.
            __pl0[3] = 5;
            __pl0[4] = 5;
            __progressLocation0 = __pl0;
            // One entry per Progress value of segment1, from 0 to 39, giving the tracking location
            // each step maps to; adding or removing a case needs a matching change here.
            __progressLocation1 = new int[] {
                    0,
                    0,
                    1,
                    1,
                    2,
                    3,
                    3,
                    4,
                    4,
                    6,
                    6,
                    7,
                    7,
                    8,
                    6,
                    6,
                    6,
                    9,
                    9,
                    10,
                    10,
                    10,
                    10,
                    11,
                    11,
                    12,
                    12,
                    13,
                    13,
                    14,
                    14,
                    14,
                    15,
                    16,
                    16,
                    17,
                    5,
                    5,
                    5,
                    5};
            // Worked lookup: segment1 at Progress 9 reads __progressLocations[1][9], which is 6,
            // the decision start that case 9 fires. Progress 36 reads 5, matching the location
            // that case 36 fires.
            int[][] __pl1 = new int[2][];
            __pl1[0] = __progressLocation0;
            __pl1[1] = __progressLocation1;
            __progressLocations = __pl1;
            // Runs last so that every static field above is already set when the state is cached
            // under the service id.
            global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXService.CacheStaticState(_serviceId);
        }
        
        // Shared by both constructors. Segment 0 and segment 1 are registered at indices 0 and 1,
        // and segment1 reads its own entry by that index.
        private void ConstructorHelper() {
            // Index 0 is segment0 and index 1 is segment1. Both context classes return their
            // InitialSegment and FinalSegment from these slots.
            this._segments = new global::Microsoft.XLANGs.Core.Segment[2];
            this._segments[0] = new global::Microsoft.XLANGs.Core.Segment(new global::Microsoft.XLANGs.Core.Segment.SegmentCode(this.segment0), 0, 0, 0);
            this._segments[1] = new global::Microsoft.XLANGs.Core.Segment(new global::Microsoft.XLANGs.Core.Segment.SegmentCode(this.segment1), 1, 1, 1);
            this._Locks = ((long)(0));
            // The root context's InitialSegment and FinalSegment both return _segments[0], so it
            // relies on that slot being filled.
            this._rootContext = new __SimpleOrchestration_root_0(this);
            // Slot 0 holds the root context; slot 1 is not filled here, but segment1 casts it to
            // __SimpleOrchestration_1, so it must hold that context before segment1 runs.
            this._stateMgrs = new global::Microsoft.XLANGs.Core.IStateManager[2];
            // Both segments read slot 0 as the root context. segment1 uses it only to reach the
            // subscription wrapper.
            this._stateMgrs[0] = this._rootContext;
            // Called after segments and state managers exist, so the base class sees them in
            // place.
            FinalConstruct();
        }
        
        // Constructor for an instance started within a session with a tracker. The name string is
        // the same one both context classes pass to their base class.
        public SimpleOrchestration(System.Guid instanceId, global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXSession session, global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXEvents tracker) : 
                base(instanceId, session, "SimpleOrchestration", tracker) {
            ConstructorHelper();
        }
        
        // Constructor for an instance started from a parent service with a call index; both
        // constructors then set up the same segments through ConstructorHelper.
        public SimpleOrchestration(int callIndex, System.Guid instanceId, global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXService parent) : 
                base(callIndex, instanceId, parent, "SimpleOrchestration") {
            ConstructorHelper();
        }
        
        // Returns the model XML constant unchanged, so every instance gives the same string.
        public override string odXml {
            get {
                return _symODXML;
            }
        }
        
        // Always null here, because _correlationTypes is never assigned after its initializer.
        public override global::Microsoft.XLANGs.Core.CorrelationType[] CorrelationTypes {
            get {
                return _correlationTypes;
            }
        }
        
        // Stores into a static field, so a value set through one instance is what every instance's
        // getter returns.
        public override System.Guid[] ConvoySetGuids {
            get {
                return _convoySetIds;
            }
            set {
                _convoySetIds = value;
            }
        }
        
        // Returns null: the type declares no convoy sets.
        public static object[] StaticConvoySetInformation {
            get {
                return null;
            }
        }
        
        // Returns the shared static array itself, so any change a caller makes to its elements
        // changes it for every instance.
        public override global::Microsoft.XLANGs.Core.PortInfo[] PortInformation {
            get {
                return _portInfo;
            }
        }
        
        // Builds a new table on each read, keyed by port name, with the single entry for port 0.
        public static System.Collections.Hashtable PortsInformation {
            get {
                System.Collections.Hashtable _table = new System.Collections.Hashtable();
                _table[_portInfo[0].Name] = _portInfo[0];
                return _table;
            }
        }
        
        // A new empty array on each call, in line with the empty lists in the ServiceCallTree
        // attribute. The same holds for the two properties below.
        public static System.Type[] InvokedServicesTypes {
            get {
                return new System.Type[0];
            }
        }
        
        public static System.Type[] CalledServicesTypes {
            get {
                return new System.Type[0];
            }
        }
        
        public static System.Type[] ExecedServicesTypes {
            get {
                return new System.Type[0];
            }
        }
        
        // One subscription entry whose values mirror the StaticSubscription attribute on the
        // class: port 0, operation index 0, the two -1 values and the activation flag true.
        public static object[] StaticSubscriptionsInformation {
            get {
                object[] _i = new object[1];
                object[] _s_0 = new object[5];
                _s_0[0] = _portInfo[0];
                _s_0[1] = 0;
                _s_0[2] = null;
                _s_0[3] = -1;
                _s_0[4] = true;
                System.Object[] _f_0 = _s_0;
                _i[0] = _f_0;
                return _i;
            }
        }
        
        // Returns the shared table from the static constructor, not a copy.
        public override global::Microsoft.XLANGs.RuntimeTypes.Location[] EventLocations {
            get {
                return __eventLocations;
            }
        }
        
        // Returns the shared jagged table, so the engine maps each segment's Progress through the
        // arrays built in the static constructor.
        public override int[][] ProgressLocations {
            get {
                return __progressLocations;
            }
        }
        
        // Service body: creates the port and its activation subscription, starts the scope of
        // segment1 and waits for it, then cleans up, ends the service and commits. Its Progress
        // values 0 to 4 match the five entries of __progressLocation0.
        public global::Microsoft.XLANGs.Core.StopConditions segment0(global::Microsoft.XLANGs.Core.StopConditions stopOn) {
            // Index 0 matches the slot ConstructorHelper gave this segment.
            global::Microsoft.XLANGs.Core.Segment s = _segments[0];
            global::Microsoft.XLANGs.Core.Context context = ((global::Microsoft.XLANGs.Core.Context)(_stateMgrs[0]));
            __SimpleOrchestration_root_0 root = ((__SimpleOrchestration_root_0)(_stateMgrs[0]));
            switch (s.Progress) {
                case 0:
                    // A fresh port object each time case 0 runs. Because case 0 advances Progress
                    // afterwards, a resumed instance does not create a second one.
                    Rcv_Input = new PortType_1();
                    // Element 0 of ActivationSubGuids must already be set. The wrapper is kept on
                    // the root context so segment1 can get the subscription from it in its case 3.
                    root.__subWrapper0 = new global::Microsoft.XLANGs.Core.SubscriptionWrapper(ActivationSubGuids[0], Rcv_Input, this);
                    if (!PostProgressInc(s, context, 1)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 1;
                case 1:
                    // The scope context is created only here, just before segment1 is started. A
                    // new one replaces any context already in slot 1.
                    _stateMgrs[1] = new __SimpleOrchestration_1(this);
                    // Starting segment1 does not wait for it. This segment moves on to case 2 and
                    // returns Blocked there until segment1 finishes.
                    _segments[1].Start();
                    if (!PostProgressInc(s, context, 2)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 2;
                case 2:
                    // Segment1 reports here through PredecessorDone when it has finished.
                    if (!s.PredecessorsDone) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Blocked;
                    }
                    if (!PostProgressInc(s, context, 3)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 3;
                case 3:
                    // Progress moves to 4 before the cleanup runs, so a pause here does not repeat
                    // the close, the Finally call or the body-end event.
                    if (!PreProgressInc(s, context, 4)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // On the normal path segment1 has already closed this port and set it to null
                    // after its receive, so this branch runs only if that step did not.
                    if ((Rcv_Input != null)) {
                        Rcv_Input.Close(context, s);
                        Rcv_Input = null;
                    }
                    // Dropping the wrapper clears the root context's last link to the activation
                    // subscription.
                    root.__subWrapper0 = null;
                    context.Finally();
                    // Fires the body-end event on the root context's stream, using location 5 with
                    // event data 6, the same pair segment1 fires on its own stream in case 36.
                    Tracker.FireEvent(__eventLocations[5], __eventData[6], _stateMgrs[0].TrackDataStream);
                    goto case 4;
                case 4:
                    // The segment is marked done before the root context commits.
                    s.SegmentDone();
                    context.OnCommit();
                    break;
            }
            // Reached by falling out of case 4, or straight away for any Progress value above 4.
            return global::Microsoft.XLANGs.Core.StopConditions.Completed;
        }
        
        // Body of the orchestration: receive, trace in, choose a branch by BranchToTake, trace
        // out, then commit. It returns Paused, Blocked or InBreakpoint to suspend and is called
        // again to carry on from s.Progress.
        public global::Microsoft.XLANGs.Core.StopConditions segment1(global::Microsoft.XLANGs.Core.StopConditions stopOn) {
            // Filled only by GetMessageId in case 3 and passed straight to ReceiveMessage; it is
            // not kept across calls.
            global::Microsoft.XLANGs.Core.Envelope envelope = null;
            // Reused by the three branch tests in cases 10, 16 and 22. Each test sets it just
            // before reading it, so no value carries over between calls.
            System.Boolean condition;
            global::Microsoft.XLANGs.Core.Segment s = _segments[1];
            // context and ctxt are the same slot-1 object, cast once to the engine base type and
            // once to the scope class that holds the variables.
            global::Microsoft.XLANGs.Core.Context context = ((global::Microsoft.XLANGs.Core.Context)(_stateMgrs[1]));
            __SimpleOrchestration_root_0 root = ((__SimpleOrchestration_root_0)(_stateMgrs[0]));
            __SimpleOrchestration_1 ctxt = ((__SimpleOrchestration_1)(_stateMgrs[1]));
            // s.Progress is the resume point of this segment. Each case does one step and then
            // advances Progress, so a paused or rehydrated instance re-enters at the first
            // unfinished step rather than repeating earlier ones. Case numbers must stay in step
            // with the 40 entries of __progressLocation1 (Progress 0 to 39).
            switch (s.Progress) {
                case 0:
                    // Case 0 runs only on the first entry, so the token is reset once per instance
                    // and later resumes keep whatever TraceIn stored.
                    ctxt.__loggingToken = new System.Guid();
                    context.PrologueCompleted = true;
                    // PostProgressInc advances Progress after the step's work is done; if it
                    // returns false the instance pauses, and on resume it starts at the next case
                    // without redoing this one.
                    if (!PostProgressInc(s, context, 1)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 1;
                case 1:
                    // PreProgressInc advances Progress before the step runs, so a tracking event
                    // that has already fired is not fired again after a pause.
                    if (!PreProgressInc(s, context, 2)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 0 with event data 0 marks the start of the body on the scope's
                    // tracking stream.
                    Tracker.FireEvent(__eventLocations[0], __eventData[0], _stateMgrs[1].TrackDataStream);
                    // Progress has already moved on, so a debugger stop here resumes at the next
                    // case and does not fire this event again.
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 2;
                case 2:
                    if (!PreProgressInc(s, context, 3)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 1 with event data 1 is the start of the receive; its end entry,
                    // location 2, fires in case 4.
                    Tracker.FireEvent(__eventLocations[1], __eventData[1], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 3;
                case 3:
                    // Blocks until a message matching the activation subscription is available; on
                    // resume the same case runs again, so nothing before this call may have side
                    // effects.
                    if (!Rcv_Input.GetMessageId(root.__subWrapper0.getSubscription(this), s, ctxt, out envelope)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Blocked;
                    }
                    // Drops the reference to any earlier input message before replacing it, so the
                    // context's reference count stays balanced if this step runs again.
                    if ((ctxt.__input != null)) {
                        ((global::Microsoft.XLANGs.Core.Context)(ctxt)).UnrefMessage(ctxt.__input);
                    }
                    // Each receive builds a new message object named input and bound to this
                    // scope. The reference taken next keeps it alive until it is released in case
                    // 32.
                    ctxt.__input = new __messagetype_Acme_SimpleBizTalkProject_VerySimpleMessage("input", ctxt);
                    ((global::Microsoft.XLANGs.Core.Context)(ctxt)).RefMessage(ctxt.__input);
                    // Fills the new input message from the received envelope and binds it to this
                    // instance's context.
                    Rcv_Input.ReceiveMessage(0, envelope, ctxt.__input, null, ((global::Microsoft.XLANGs.Core.Context)(_stateMgrs[1])), s);
                    // The port serves only the single activating receive, so it is closed right
                    // away and nulled so a later resume does not close it twice.
                    if ((Rcv_Input != null)) {
                        Rcv_Input.Close(ctxt, s);
                        Rcv_Input = null;
                    }
                    if (!PostProgressInc(s, context, 4)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 4;
                case 4:
                    if (!PreProgressInc(s, context, 5)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Built per instance rather than taken from __eventData because it carries the
                    // received message and port name for tracking.
                    global::Microsoft.XLANGs.RuntimeTypes.EventData _ed_1 = new global::Microsoft.XLANGs.RuntimeTypes.EventData(global::Microsoft.XLANGs.RuntimeTypes.Operation.End | global::Microsoft.XLANGs.RuntimeTypes.Operation.Receive);
                    _ed_1.Messages.Add(ctxt.__input);
                    _ed_1.PortName = "Rcv_Input";
                    // Location 2 is the receive shape's end entry, paired with the start fired in
                    // case 2.
                    Tracker.FireEvent(__eventLocations[2], _ed_1, _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 5;
                case 5:
                    if (!PreProgressInc(s, context, 6)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 3 with event data 2 opens the Trace In assignment; location 4 with
                    // event data 3 closes it in case 7.
                    Tracker.FireEvent(__eventLocations[3], __eventData[2], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 6;
                case 6:
                    // The logging token stays the default Guid until this assignment; TraceIn must
                    // run before any TraceInfo or TraceOut call below.
                    ctxt.__loggingToken = global::Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceIn();
                    if (!PostProgressInc(s, context, 7)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 7;
                case 7:
                    if (!PreProgressInc(s, context, 8)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // The end-expression event for Trace In fires here, before the Trace.WriteLine
                    // call in case 8.
                    Tracker.FireEvent(__eventLocations[4], __eventData[3], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 8;
                case 8:
                    // Trace.WriteLine is marked conditional on the TRACE symbol, and the define at
                    // the top of the file keeps this call in the build, so it writes to the
                    // configured trace listeners.
                    System.Diagnostics.Trace.WriteLine("This is a test");
                    if (!PostProgressInc(s, context, 9)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 9;
                case 9:
                    if (!PreProgressInc(s, context, 10)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 6 with event data 4 marks the start of the decision before any
                    // branch test runs.
                    Tracker.FireEvent(__eventLocations[6], __eventData[4], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 10;
                case 10:
                    // Branches are tested in order 1, 2, 3 and the first match wins; any other
                    // value ends in the Else path at case 27. The field value is unboxed straight
                    // to int, so if it is not a boxed int the cast throws and the scope's error
                    // handling runs.
                    condition = (int)ctxt.__input.part.GetDistinguishedField("BranchToTake") == 1;
                    // Worked example: with BranchToTake equal to 2, this test is false, Progress
                    // goes to 15, case 16's test is true, and cases 17 to 20 run before the jump
                    // to 31.
                    if (!condition) {
                        // No match for branch 1 moves on to the test for branch 2 at case 15.
                        if (!PostProgressInc(s, context, 15)) {
                            return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        goto case 15;
                    }
                    if (!PostProgressInc(s, context, 11)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 11;
                case 11:
                    if (!PreProgressInc(s, context, 12)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 7 with event data 2 opens the branch-1 assignment; case 13 closes
                    // it with location 8.
                    Tracker.FireEvent(__eventLocations[7], __eventData[2], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 12;
                case 12:
                    // Logs the value as it is read from the message, so the text shows the same
                    // number the branch test used, for example "Chose branch 1".
                    global::Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(("Chose branch " + System.Convert.ToString(ctxt.__input.part.GetDistinguishedField("BranchToTake"))));
                    if (!PostProgressInc(s, context, 13)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 13;
                case 13:
                    if (!PreProgressInc(s, context, 14)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 8 with event data 3 closes the branch-1 assignment opened in case
                    // 11.
                    Tracker.FireEvent(__eventLocations[8], __eventData[3], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 14;
                case 14:
                    // Branch 1 jumps straight to case 32, skipping the join steps at cases 30 and
                    // 31.
                    if (!PostProgressInc(s, context, 32)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 32;
                case 15:
                    if (!PreProgressInc(s, context, 16)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Before the second test, location 0 is fired with the decision-start data 4.
                    // Case 21 does the same before the third test.
                    Tracker.FireEvent(__eventLocations[0], __eventData[4], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 16;
                case 16:
                    // Reached only when the value is not 1.
                    condition = (int)ctxt.__input.part.GetDistinguishedField("BranchToTake") == 2;
                    if (!condition) {
                        // No match for branch 2 moves on to the test for branch 3 at case 21.
                        if (!PostProgressInc(s, context, 21)) {
                            return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        goto case 21;
                    }
                    if (!PostProgressInc(s, context, 17)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 17;
                case 17:
                    if (!PreProgressInc(s, context, 18)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Locations 9 and 10 form the start and end pair for the branch-2 assignment,
                    // fired here and in case 19.
                    Tracker.FireEvent(__eventLocations[9], __eventData[2], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 18;
                case 18:
                    // Same call as in case 12; with BranchToTake equal to 2 the text is "Chose
                    // branch 2".
                    global::Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(("Chose branch " + System.Convert.ToString(ctxt.__input.part.GetDistinguishedField("BranchToTake"))));
                    if (!PostProgressInc(s, context, 19)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 19;
                case 19:
                    if (!PreProgressInc(s, context, 20)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 10 with event data 3 closes the branch-2 assignment opened in case
                    // 17.
                    Tracker.FireEvent(__eventLocations[10], __eventData[3], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 20;
                case 20:
                    // Branch 2 rejoins at case 31.
                    if (!PostProgressInc(s, context, 31)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 31;
                case 21:
                    if (!PreProgressInc(s, context, 22)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    Tracker.FireEvent(__eventLocations[0], __eventData[4], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 22;
                case 22:
                    // Reached only when the value is neither 1 nor 2.
                    condition = (int)ctxt.__input.part.GetDistinguishedField("BranchToTake") == 3;
                    if (!condition) {
                        // No match for branch 3 falls through to the Else path at case 27.
                        if (!PostProgressInc(s, context, 27)) {
                            return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        goto case 27;
                    }
                    if (!PostProgressInc(s, context, 23)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 23;
                case 23:
                    if (!PreProgressInc(s, context, 24)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Locations 11 and 12 form the pair for the branch-3 assignment, fired here
                    // and in case 25.
                    Tracker.FireEvent(__eventLocations[11], __eventData[2], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 24;
                case 24:
                    // Same call again; with BranchToTake equal to 3 the logged text is "Chose
                    // branch 3".
                    global::Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(("Chose branch " + System.Convert.ToString(ctxt.__input.part.GetDistinguishedField("BranchToTake"))));
                    if (!PostProgressInc(s, context, 25)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 25;
                case 25:
                    if (!PreProgressInc(s, context, 26)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 12 with event data 3 closes the branch-3 assignment opened in case
                    // 23.
                    Tracker.FireEvent(__eventLocations[12], __eventData[3], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 26;
                case 26:
                    // Branch 3 rejoins at case 30.
                    if (!PostProgressInc(s, context, 30)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 30;
                // Else path: taken for any value other than 1, 2 or 3, and logs that value too,
                // for example "Chose branch 7".
                case 27:
                    if (!PreProgressInc(s, context, 28)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Locations 13 and 14 form the pair for the fallback assignment, fired here
                    // and in case 29.
                    Tracker.FireEvent(__eventLocations[13], __eventData[2], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 28;
                case 28:
                    // By this point the value has already passed the int unboxing in cases 10, 16
                    // and 22, so it is a boxed int and the text holds its number.
                    global::Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceInfo(("Chose branch " + System.Convert.ToString(ctxt.__input.part.GetDistinguishedField("BranchToTake"))));
                    if (!PostProgressInc(s, context, 29)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 29;
                case 29:
                    if (!PreProgressInc(s, context, 30)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 14 with event data 3 closes the fallback assignment opened in case
                    // 27.
                    Tracker.FireEvent(__eventLocations[14], __eventData[3], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 30;
                case 30:
                    if (!PreProgressInc(s, context, 31)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 5 with event data 5 reports the end of an If, on the scope's
                    // stream.
                    Tracker.FireEvent(__eventLocations[5], __eventData[5], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 31;
                case 31:
                    // Case 31 is where the branch-2 path rejoins; branch 3 and the Else branch
                    // pass through case 30 first, so each path joins the shared tail at a
                    // different step.
                    if (!PreProgressInc(s, context, 32)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    Tracker.FireEvent(__eventLocations[5], __eventData[5], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 32;
                case 32:
                    if (!PreProgressInc(s, context, 33)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // After the decision the input message is no longer read, so its reference is
                    // released here and the field nulled; the steps after this point must not
                    // touch __input.
                    if (((ctxt != null)
                                && (ctxt.__input != null))) {
                        ((global::Microsoft.XLANGs.Core.Context)(ctxt)).UnrefMessage(ctxt.__input);
                        ctxt.__input = null;
                    }
                    // Location 15 is the decision shape's end entry, paired with location 6 fired
                    // in case 9. It fires on every branch path, after the input message has been
                    // released.
                    Tracker.FireEvent(__eventLocations[15], __eventData[5], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 33;
                case 33:
                    if (!PreProgressInc(s, context, 34)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Locations 16 and 17 form the pair for the TraceOut assignment, fired here
                    // and in case 35.
                    Tracker.FireEvent(__eventLocations[16], __eventData[2], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 34;
                case 34:
                    // Closes the trace opened by TraceIn; every branch path passes through this
                    // step.
                    global::Microsoft.BizTalk.CAT.BestPractices.Framework.Instrumentation.TraceManager.WorkflowComponent.TraceOut();
                    if (!PostProgressInc(s, context, 35)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 35;
                case 35:
                    if (!PreProgressInc(s, context, 36)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 17 with event data 3 closes the TraceOut assignment opened in case
                    // 33.
                    Tracker.FireEvent(__eventLocations[17], __eventData[3], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 36;
                case 36:
                    if (!PreProgressInc(s, context, 37)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Location 5 with event data 6 reports the end of the body on the scope's
                    // stream, before the scope commits.
                    Tracker.FireEvent(__eventLocations[5], __eventData[6], _stateMgrs[1].TrackDataStream);
                    if (IsDebugged) {
                        return global::Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    goto case 37;
                case 37:
                    // Blocks until the scope can be cleaned up and made ready to commit; on resume
                    // this case is retried.
                    if (!((global::Microsoft.XLANGs.Core.Context)(ctxt)).CleanupAndPrepareToCommit(s)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Blocked;
                    }
                    if (!PostProgressInc(s, context, 38)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    goto case 38;
                case 38:
                    // Progress moves to 39 before OnCommit, so a pause after this point resumes at
                    // case 39 and does not commit the scope a second time.
                    if (!PreProgressInc(s, context, 39)) {
                        return global::Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    ((global::Microsoft.XLANGs.Core.Context)(ctxt)).OnCommit();
                    goto case 39;
                case 39:
                    // Marks this segment finished and tells segment 0 its predecessor is done;
                    // this is the only path that reaches Completed after all steps.
                    s.SegmentDone();
                    _segments[0].PredecessorDone(this);
                    break;
                // A Progress value outside 0 to 39 does nothing and reports Completed.
                default:
                    break;
            }
            // Returned both after case 39 finishes and for the default case, so the caller cannot
            // tell those two apart by the return value.
            return global::Microsoft.XLANGs.Core.StopConditions.Completed;
        }
        
        // Root context held in slot 0. It carries the subscription wrapper that segment0 creates
        // in its case 0, that segment1 reads in its case 3, and that segment0 clears in its case
        // 3.
        [System.Serializable()]
        public class __SimpleOrchestration_root_0 : global::Microsoft.XLANGs.Core.ServiceContext {
            
            /// <summary>
            /// Set in segment0's case 0 and set to null in its case 3. segment1 calls
            /// getSubscription on it, so it must be set before segment1 reaches its receive.
            /// </summary>
            internal global::Microsoft.XLANGs.Core.SubscriptionWrapper __subWrapper0;
            
            public __SimpleOrchestration_root_0(global::Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "SimpleOrchestration") {
            }
            
            /// <summary>
            /// Matches slot 0 of _stateMgrs, where ConstructorHelper stores this context.
            /// </summary>
            public override int Index {
                get {
                    return 0;
                }
            }
            
            /// <summary>
            /// Both this and FinalSegment return segment0, so the root scope begins and ends in
            /// that one segment.
            /// </summary>
            public override global::Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    return _service._segments[0];
                }
            }
            
            public override global::Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[0];
                }
            }
            
            /// <summary>
            /// Returns -1, so the root scope names no compensation segment.
            /// </summary>
            public override int CompensationSegment {
                get {
                    return -1;
                }
            }
            
            /// <summary>
            /// Runs the Finally handling and returns false, so the error is not treated as handled
            /// here.
            /// </summary>
            public override bool OnError() {
                Finally();
                return false;
            }
        }
        
        // Context for the body scope, held in slot 1. It owns the two user variables that segment1
        // reads and writes, and its Index, segments and commit behaviour tie it to segment1.
        [System.Serializable()]
        public class __SimpleOrchestration_1 : global::Microsoft.XLANGs.Core.ExceptionHandlingContext {
            
            /// <summary>
            /// Set to the default value in case 0 and to the value TraceIn returns in case 6. The
            /// UserVariable name matches the variable name in the model XML.
            /// </summary>
            [global::Microsoft.XLANGs.Core.UserVariable("loggingToken")]
            internal System.Guid __loggingToken;
            
            /// <summary>
            /// Assigned by the receive in case 3 with a matching RefMessage. It is released and set
            /// to null in case 32, so it is non-null only between those steps.
            /// </summary>
            [global::Microsoft.XLANGs.Core.UserVariable("input")]
            public global::Acme.SimpleBizTalkProject.__messagetype_Acme_SimpleBizTalkProject_VerySimpleMessage __input;
            
            /// <summary>
            /// Passes the same name as the root context to its base class.
            /// </summary>
            public __SimpleOrchestration_1(global::Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "SimpleOrchestration") {
            }
            
            /// <summary>
            /// Must match the slot this context takes in _stateMgrs, which segment1 reads as slot
            /// 1.
            /// </summary>
            public override int Index {
                get {
                    return 1;
                }
            }
            
            /// <summary>
            /// True, so this scope's commit is combined with its parent's commit instead of
            /// committing on its own.
            /// </summary>
            public override bool CombineParentCommit {
                get {
                    return true;
                }
            }
            
            /// <summary>
            /// Both this and FinalSegment return segment1, so the whole scope lives in that one
            /// segment.
            /// </summary>
            public override global::Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    return _service._segments[1];
                }
            }
            
            public override global::Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[1];
                }
            }
            
            /// <summary>
            /// Returns -1, so this scope also names no compensation segment.
            /// </summary>
            public override int CompensationSegment {
                get {
                    return -1;
                }
            }
            
            /// <summary>
            /// Same as the root: runs Finally and returns false, leaving the error unhandled at
            /// this level.
            /// </summary>
            public override bool OnError() {
                Finally();
                return false;
            }
        }
    }
    
    /// <summary>
    /// Port type for Rcv_Input. segment0 creates a new instance per orchestration instance, and the
    /// static constructor lists its Operation_1 as the port's only operation.
    /// </summary>
    [System.Serializable()]
    internal sealed class PortType_1 : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase {
        
        // One-way: takes a VerySimpleMessage.
        public static global::Microsoft.XLANGs.Core.OperationInfo Operation_1 = new global::Microsoft.XLANGs.Core.OperationInfo("Operation_1", typeof(global::Acme.SimpleBizTalkProject.__messagetype_Acme_SimpleBizTalkProject_VerySimpleMessage));
    }
    
    /// <summary>
    /// Part type whose constructor passes the message, name and index straight to the Part base
    /// class; it declares no members of its own.
    /// </summary>
    [System.Serializable()]
    public sealed class __Acme_SimpleBizTalkProject_VerySimpleMessage__ : global::Microsoft.XLANGs.Core.Part {
        
        public __Acme_SimpleBizTalkProject_VerySimpleMessage__(global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXMessage msg, string name, int index) : 
                base(msg, name, index) {
        }
    }
}
