using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary> Abre el canal de sesion WCF con un servicio del servidor de aplicaciones </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        /// <param name="pStServidor">servidor de aplicaciones, host:puerto</param>
        /// <param name="pStServicio">nombre del servicio</param>
        public ServiceWrapper(string pStServidor, string pStServicio)
        {
            ChannelFactory<T> lFactory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + pStServidor + "/" + pStServicio));
            Channel = lFactory.CreateChannel();
        }
    }
}
