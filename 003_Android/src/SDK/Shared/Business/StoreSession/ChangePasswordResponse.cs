/*
 * Password change result: a success flag and a token, beside BaseResponse data.
 */
namespace Shared
{
  public class ChangePasswordResponse : BaseResponse
  {
    public bool succeeded { get; set; }
    public string token { get; set; }

    public ChangePasswordResponse()
    {
    }
  }
}
