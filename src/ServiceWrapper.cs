/*
 * Builds a WCF client channel for contract T over unsecured net.tcp, and replaces each endpoint
 * operation's serializer behaviour with one that passes the operation's known types to the
 * serializer. ServiceWrapper applies that replacement to its own endpoint before creating the
 * channel. The server host in this document calls Apply on its endpoint too, so both ends
 * serialize with the same known types.
 */
namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string address, string path)
        {
            System.ServiceModel.ChannelFactory<T> factory = new System.ServiceModel.ChannelFactory<T>(
                new System.ServiceModel.NetTcpBinding(System.ServiceModel.SecurityMode.None),
                new System.ServiceModel.EndpointAddress("net.tcp://" + address + "/" + path));
            // This must run before CreateChannel, because the channel is built from the endpoint's
            // behaviours as they are at that point.
            KnownTypesSerializerBehavior.Apply(factory.Endpoint);
            Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }

    // Mono never hands an operation's ServiceKnownTypes to the serializer of a synchronous
    // operation; this behaviour, in place of the default one, adds them.
    public class KnownTypesSerializerBehavior : System.ServiceModel.Description.DataContractSerializerOperationBehavior
    {
        /// <summary>
        /// Kept so that CreateSerializer can read this operation's KnownTypes.
        /// </summary>
        System.ServiceModel.Description.OperationDescription operation;

        public KnownTypesSerializerBehavior(System.ServiceModel.Description.OperationDescription operation)
            : base(operation)
        {
            this.operation = operation;
        }

        public override System.Runtime.Serialization.XmlObjectSerializer CreateSerializer(
            System.Type type, string name, string ns, System.Collections.Generic.IList<System.Type> knownTypes)
        {
            // The operation's known types come first and any passed-in ones after them; duplicates
            // are not removed.
            System.Collections.Generic.List<System.Type> types = new System.Collections.Generic.List<System.Type>(operation.KnownTypes);
            if (knownTypes != null)
                types.AddRange(knownTypes);
            return base.CreateSerializer(type, name, ns, types);
        }

        public static void Apply(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {
            foreach (System.ServiceModel.Description.OperationDescription operation in endpoint.Contract.Operations)
            {
                // Removing the default first leaves a single serializer behaviour per operation,
                // so the replacement is the one used.
                operation.Behaviors.Remove<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesSerializerBehavior(operation));
            }
        }
    }
}
