/*
 * Encodes a user id as a manager-approval barcode: the id is padded to five digits and wrapped in
 * the 112 prefix and suffix.
 */
namespace Shared.MivaLin.Tools.Barcoder
{
    public class ManagerApprovalBarcoder : BarcoderBase, IManagerApprovalBarcoder
    {

        // first character is always 1
        private const string prefix = "112";

        // final character is always 2
        private const string suffix = "112";
        private const int userIdLength = 5;

        public string generate(long userId)
        {
            // User 7 becomes 00007, which gives 11200007112, 11 characters long.
            var userIdString = userId.ToString();
            return generate(userIdString);
        }

        protected override string getPrefix()
        {
            return prefix;
        }

        protected override string getSuffix()
        {
            return suffix;
        }

        protected override int getValueLength()
        {
            return userIdLength;
        }
    }
}
