using Xunit;

public class CipherTests
{
	[Fact]
	public void EncryptedBufferDecryptsToTheOriginalWords()
	{
		byte[] buffer = { 0x10, 0x32, 0x54, 0x76, 0x98, 0xBA, 0xDC, 0xFE };
		byte[] original = (byte[])buffer.Clone();
		BlockCipher.EncryptBuffer(buffer, 0x1234, 0xBEEF);
		Assert.NotEqual(original, buffer);
		ushort[] words = new ushort[buffer.Length / 2];
		for (int i = 0; i < words.Length; i++)
		{
			words[i] = (ushort)((buffer[i * 2 + 1] << 8) + buffer[i * 2]);
		}
		BlockCipher.DecryptChain(0x1234, 0xBEEF, words, (ushort)(words.Length * 2));
		for (int i = 0; i < words.Length; i++)
		{
			Assert.Equal((ushort)((original[i * 2 + 1] << 8) + original[i * 2]), words[i]);
		}
	}
}
