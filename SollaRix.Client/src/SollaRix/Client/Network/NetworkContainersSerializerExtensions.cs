namespace SollaRix.Client.Network
{
    using System.IO;
    using SollaRix.Services.Interfaces;
    using Lidgren.Network;

    /// <summary>
    /// Helpers that connect NetworkContainersSerializer to streams and Lidgren outgoing messages.
    /// </summary>
    public static class NetworkContainersSerializerExtensions
    {
        #region Deserialize
        /// <summary>
        /// Deserializes using specified serializer
        /// </summary>
        /// <typeparam name="TContainer">Container to deserialize</typeparam>
        /// <param name="serializer">Serializer to use for container</param>
        /// <returns>Deserialized container instance</returns>
        public static TContainer Deserialize<TContainer>(this NetworkContainersSerializer serializer, Stream stream) where TContainer : new()
        {
            // The container is created first and the serializer fills it, which is why TContainer
            // needs a parameterless constructor.
            TContainer container = new TContainer();

            serializer.Deserialize(stream, container, typeof(TContainer));

            return container;
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Serializes using specified serializer
        /// </summary>
        /// <typeparam name="TContainer">Container to serialize</typeparam>
        /// <param name="serializer">Serializer</param>
        /// <param name="stream">MemoryStream to use</param>
        /// <param name="obj">Container instance</param>
        /// <returns>Serializer data as array of bytes</returns>
        public static byte[] GetBytes<TContainer>(this NetworkContainersSerializer serializer, MemoryStream stream, TContainer obj) where TContainer : IContainer
        {
            // ToArray returns the whole stream content, so a stream that already holds data also
            // returns those earlier bytes.
            serializer.Serialize(stream, obj);
            return stream.ToArray();
        }
        #endregion

        #region NetOut_Extension
        /// <summary>
        /// Writes instance of container into NetOut buffer 
        /// and sets proper object \ bytes length.
        /// </summary>
        /// <typeparam name="TContainer">Any container</typeparam>
        /// <param name="container">Passing container object</param>
        /// <param name="serializer"></param>
        public static void Write<TContainer>(this NetOutgoingMessage msg, TContainer container, NetworkContainersSerializer serializer) where TContainer : IContainer
        {
            byte[] contBytes;
            // A fresh stream per call keeps earlier writes out of this message.
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, container);
                contBytes = stream.ToArray();
            }

            // This writes the raw bytes with no length prefix, so the reader must use the
            // remaining message bytes as the container.
            msg.Write(contBytes);
        }
        #endregion
    }
}
