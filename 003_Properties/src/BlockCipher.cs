public sealed class BlockCipher
{
	public BlockCipher()
	{
	}

	public static ushort EncryptChain(ushort key, ushort seed, ushort[] data, ushort length)
	{
		ushort previous = seed;
		for (int i = 0; i < length / 2; i++)
		{
			ushort encrypted = BlockCipher.EncryptWord(key, previous, data[i]);
			previous = data[i];
			data[i] = encrypted;
		}
		return 0;
	}

	public static ushort DecryptChain(ushort key, ushort seed, ushort[] data, ushort length)
	{
		ushort previous = seed;
		for (int i = 0; i < length / 2; i++)
		{
			ushort decrypted = BlockCipher.DecryptWord(key, previous, data[i]);
			data[i] = decrypted;
			previous = decrypted;
		}
		return 0;
	}

	private static ushort EncryptWord(ushort key, ushort previous, ushort value)
	{
		ushort result = value;
		key ^= previous;
		ushort rounds = (ushort)((((key & 0xFF00) >> 8) + (key & 0xFF) & 0xFF) + 4);
		for (int round = 0; round < rounds; round++)
		{
			result = (ushort)((result & 0xFFF0) + BlockCipher.Substitute((byte)(result & 0x0F)));
			result = (ushort)((result & 0xFF0F) + (BlockCipher.Substitute((byte)(result >> 4 & 0x0F)) << 4));
			result = (ushort)((result & 0xF0FF) + (BlockCipher.Substitute((byte)(result >> 8 & 0x0F)) << 8));
			result = (ushort)((result & 0x0FFF) + (BlockCipher.Substitute((byte)(result >> 12 & 0x0F)) << 12));
			result ^= key;
			result = (ushort)((result << 1) + (result >> 15 & 1) & 0xFFFF);
		}
		return result;
	}

	private static ushort DecryptWord(ushort key, ushort previous, ushort value)
	{
		ushort result = value;
		key ^= previous;
		ushort rounds = (ushort)((((key & 0xFF00) >> 8) + (key & 0xFF) & 0xFF) + 4);
		for (int round = 0; round < rounds; round++)
		{
			result = (ushort)((result >> 1) + (result << 15 & 0x8000));
			result ^= key;
			result = (ushort)((result & 0xFFF0) + BlockCipher.InverseSubstitute((byte)(result & 0x0F)));
			result = (ushort)((result & 0xFF0F) + (BlockCipher.InverseSubstitute((byte)(result >> 4 & 0x0F)) << 4));
			result = (ushort)((result & 0xF0FF) + (BlockCipher.InverseSubstitute((byte)(result >> 8 & 0x0F)) << 8));
			result = (ushort)((result & 0x0FFF) + (BlockCipher.InverseSubstitute((byte)(result >> 12 & 0x0F)) << 12));
		}
		return result;
	}

	private static byte Substitute(byte value)
	{
		return new byte[] { 10, 8, 14, 1, 7, 13, 15, 4, 9, 2, 11, 5, 0, 3, 6, 12 }[value];
	}

	private static byte InverseSubstitute(byte value)
	{
		return new byte[] { 12, 3, 9, 13, 7, 11, 14, 4, 1, 8, 0, 10, 15, 5, 2, 6 }[value];
	}

	public static void EncryptBuffer(byte[] buffer, ushort key, ushort seed)
	{
		ushort[] words = new ushort[buffer.Length / 2];
		for (int i = 0; i < buffer.Length / 2; i++)
		{
			words[i] = (ushort)((buffer[i * 2 + 1] << 8) + buffer[i * 2]);
		}
		BlockCipher.EncryptChain(key, seed, words, (ushort)(words.Length * 2));
		for (int i = 0; i < words.Length; i++)
		{
			buffer[i * 2 + 1] = (byte)(words[i] >> 8 & 0xFF);
			buffer[i * 2] = (byte)(words[i] & 0xFF);
		}
	}
}
