/*
 * Status, error message and validation errors shared by service reply types.
 */
namespace PromoNet
{
	public interface IServiceResponse
	{
		int StatusCode { get; set; }

		string ErrorMessage { get; set; }

		ValidationErrorList ValidationErrors { get; set; }
	}
}
