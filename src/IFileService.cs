/*
 * WCF contract, serialized with XmlSerializer, for uploading, deleting and fetching files; each
 * call returns a FileRef.
 */
using System.ServiceModel;
using System.Xml.Serialization;

namespace PromoNet
{
	[ServiceContract]
	[XmlSerializerFormat]
	public interface IFileService
	{
		[OperationContract]
		FileRef Upload(FileDefinition upload);

		/// <summary>
		/// A file is located by its site, application, subdirectory, name and extension, each
		/// passed separately.
		/// </summary>
		[OperationContract]
		FileRef Delete(string site, string application, string subdir, string filename, string extension);

		[OperationContract]
		FileRef GetFile(string site, string application, string subdir, string filename, string extension);
	}
}
