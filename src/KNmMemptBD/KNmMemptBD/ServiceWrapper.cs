namespace KactusDiscovery
{
    using System.ServiceModel;

    // Abre el canal WCF del contrato T en net.tcp://HOST:PORT/ seguido del nombre del contrato sin su "I" inicial,
    // con la seguridad de transporte por defecto de NetTcpBinding (credenciales de Windows, cifrado y firmado).
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string host, string port)
        {
            string address = "net.tcp://" + host + ":" + port + "/" + typeof(T).Name.Substring(1);
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(), new EndpointAddress(address));
            this.Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }
}
