/*
 * Shared plumbing for the service helpers. It builds each helper's endpoint URL from configuration
 * and the helper's own class name, adds a security-token header to every request it creates,
 * serializes request bodies to XML and reads XML replies back into typed objects. A derived helper
 * calls CreateRequest or CreatePostRequest, then GetResponse, then Deserialize.
 */
namespace PromoNet {
    using System;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    public abstract class BaseServiceHelper {
        /// <summary>
        /// A static value, so it is shared by every derived helper that uses this getter; an empty
        /// value is read again from configuration on the next call.
        /// </summary>
        private static String ServiceDomain { get; set; }

        protected virtual string GetServicePath() {
            if (String.IsNullOrEmpty(ServiceDomain)) {
                ServiceDomain = ConfigurationManager.AppSettings["CPNServiceDomain"] ?? string.Empty;
                ServiceDomain = ServiceDomain.TrimEnd('/');
            }
            return ServiceDomain + "/" + this.GetType().Name.ToLower().Replace("helper", "") + ".svc";
        }

        protected string Serialize<TType>(TType instance) where TType : class {
            using (StringWriter sw = new StringWriter()) {
                // The serializer uses the runtime type, so a derived instance is written with its
                // own mapping.
                XmlSerializer xmlSer = new XmlSerializer(instance.GetType());
                xmlSer.Serialize(sw, instance);

                XmlDocument document = new XmlDocument();
                document.LoadXml(sw.GetStringBuilder().ToString());
                // Reloading the text and returning only the root element's OuterXml drops the XML
                // declaration from the body.
                return document.DocumentElement.OuterXml;
            }
        }

        /// <summary>
        /// Returns null when the body deserializes to a different type.
        /// </summary>
        protected TType Deserialize<TType>(WebResponse response) where TType : class{
            Type responseType = typeof(TType);
            XmlSerializer reader = new XmlSerializer(responseType);

            // Disposing the response releases it once the body has been read, whether or not
            // deserialization throws.
            using (response) {
                TType serviceResponse = reader.Deserialize(response.GetResponseStream()) as TType;
                return serviceResponse;
            }
        }

        protected WebRequest CreateRequest(String path) {
            WebRequest request = HttpWebRequest.Create(path);

            PromoNetSecurityToken pnst = new PromoNetSecurityToken("CLIENT_ID_PLACEHOLDER", "APP_KEY_PLACEHOLDER");
            request.Headers.Add(PromoNetSecurityToken.Header, Convert.ToBase64String(pnst.Token));

            return request;
        }

        protected WebRequest CreatePostRequest<TType>(string uri, TType objectToSerialize) where TType : class {
            string xml = this.Serialize(objectToSerialize);
            byte[] bytes = new UTF8Encoding().GetBytes(xml);

            WebRequest request = this.CreateRequest(uri);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.ContentLength = bytes.Length;

            // The body is written and the stream closed here, so callers only need to call
            // GetResponse.
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(bytes, 0, bytes.Length);
            requestStream.Close();

            return request;
        }
    }
}
