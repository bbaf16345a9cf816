/*
 * Turns text into deflate-compressed bytes that are prefixed by the uncompressed length, and reads
 * Base64 text in that layout back to text. Both directions use Encoding.Default, so the stored
 * length counts encoded bytes, not characters.
 */
using System;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

public static class ZipCompress
{
	public static byte[] Compress(string d)
	{
		using (MemoryStream compressedStream = new MemoryStream())
		{
			byte[] rawData = Encoding.Default.GetBytes(d);
			// Compress.
			{
				var binWriter = new BinaryWriter(compressedStream);
				var zipper = new DeflaterOutputStream(compressedStream);

				// The 4-byte length is written first, uncompressed, so Decompress can size its
				// buffer; for example, 300 encoded bytes store 300 ahead of the deflate data.
				binWriter.Write(rawData.Length);
				zipper.Write(rawData, 0, rawData.Length);
				zipper.Flush();
				zipper.Close();

				return compressedStream.ToArray();
			}
		}
	}

	// 해제.
	public static string Decompress(string data)
	{
		byte[] decompressedBytes = null;
		var rawStream = new MemoryStream(Convert.FromBase64String(data));
		var unzipper = new InflaterInputStream(rawStream);
		var binReader = new BinaryReader(rawStream);

		// Reading the length from the raw stream first leaves the stream positioned at the deflate
		// data that the inflater reads next.
		int decompressedLen = binReader.ReadInt32();
		decompressedBytes = new byte[decompressedLen];
		unzipper.Read(decompressedBytes, 0, decompressedLen);
		unzipper.Close();
		rawStream.Close();

		return Encoding.Default.GetString(decompressedBytes);
	}
}
