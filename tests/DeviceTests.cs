using System;
using System.Collections.Generic;
using System.IO;
using SPiComms;
using Xunit;

public class DeviceTests
{
	private static MemoryManagement Connected(out string folder)
	{
		folder = Harness.NewDevice("serial=123456", "model=15");
		MemoryManagement memory = new MemoryManagement();
		string message;
		Assert.True(memory.Connect(out message));
		return memory;
	}

	[Fact]
	public void FileStoreWritesTheDeviceFileListAndReadsItBack()
	{
		string folder;
		MemoryManagement memory = Connected(out folder);
		List<DeviceTag> records = new List<DeviceTag>();
		FileStore.SetValueByName(ref records, "first.bin", 0x12345678u);
		FileStore.SetValueByName(ref records, new string('n', 60), 7u);
		Assert.True(FileStore.WriteRecordsToFile(ref memory, records));
		Assert.Equal(108, new FileInfo(Path.Combine(folder, "storage", "1125032534")).Length);

		ProfileSettings[] stored = FileStore.LoadStoredFiles(ref memory);
		Assert.Equal(2, stored.Length);
		Assert.Equal("first.bin", stored[0].FilePath());
		Assert.Equal(0x12345678u, stored[0].Crc());
		// Names are cut to the record's 50 characters.
		Assert.Equal(new string('n', 50), stored[1].FilePath());
	}

	[Fact]
	public void ARecordFilePutOnTheDeviceIsReadByItsReader()
	{
		string folder;
		MemoryManagement memory = Connected(out folder);
		File.WriteAllText(Path.Combine(folder, "storage", "card.met"), "240506 07:08:09,Doe,Jane,1 Street,Town,AB1,85,30,GB,F");
		List<ArchiveRecord> records = ArchiveRecord.LoadFile("\\card.met", ref memory);
		Assert.Single(records);
		Assert.Equal("Doe", records[0].LastName());
		Assert.Equal("1985", records[0].BirthYearText());
		Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), records[0].RecordDate());
		Assert.Throws<FileLoadException>(() => ArchiveRecord.LoadFile("\\missing.met", ref memory));

		// A version 4 file starts with its tag, and skips the field after the date.
		File.WriteAllText(Path.Combine(folder, "storage", "card4.met"), "<V#4>240506 07:08:09,X,Roe,Jim,2 Road,City,CD2,90,31,FR,M");
		ArchiveRecord tagged = ArchiveRecord.LoadFile("\\card4.met", ref memory)[0];
		Assert.Equal(4, tagged.FormatVersion());
		Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), tagged.RecordDate());
		Assert.Equal("Roe", tagged.LastName());
	}
}
