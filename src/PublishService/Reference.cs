namespace Valvitec.JailData.Exchange.TestClient.PublishService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/", ConfigurationName="PublishService.ILEXSPublishService")]
    public interface ILEXSPublishService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/ILEXSPublishService" +
            "/DoPublishRequest", ReplyAction="http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/ILEXSPublishService" +
            "/DoPublishResponse")]
        System.ServiceModel.Channels.Message DoPublish(System.ServiceModel.Channels.Message request);

        [System.ServiceModel.OperationContractAttribute(Action="http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/ILEXSPublishService" +
            "/DoPublishRequest", ReplyAction="http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/ILEXSPublishService" +
            "/DoPublishResponse")]
        System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DoPublishAsync(System.ServiceModel.Channels.Message request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LEXSPublishServiceClient : System.ServiceModel.ClientBase<ILEXSPublishService>, ILEXSPublishService {
        
        public LEXSPublishServiceClient() {
        }
        
        public LEXSPublishServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LEXSPublishServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LEXSPublishServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LEXSPublishServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.ServiceModel.Channels.Message DoPublish(System.ServiceModel.Channels.Message request) {
            return base.Channel.DoPublish(request);
        }
        
        public System.Threading.Tasks.Task<System.ServiceModel.Channels.Message> DoPublishAsync(System.ServiceModel.Channels.Message request) {
            return base.Channel.DoPublishAsync(request);
        }
    }
}
