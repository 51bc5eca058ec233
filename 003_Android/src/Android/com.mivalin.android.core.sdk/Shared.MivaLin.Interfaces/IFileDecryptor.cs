/*
 * Takes encrypted file bytes and returns their decrypted bytes.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IFileDecryptor
    {
        byte[] decrypt(byte[] data);
    }
}
