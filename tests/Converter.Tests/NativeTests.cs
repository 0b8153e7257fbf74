using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using TormeraItems;
using Xunit;

public unsafe class NativeTests
{
	private static ATL.CString* Text(string text)
	{
		ATL.CString* s = (ATL.CString*)Module1.@new(4u);
		Module1.constructCString(s, text);
		return s;
	}

	private static string Read(int s)
	{
		return new string(Module1.simpleStringGetString((ATL.CSimpleString*)s));
	}

	private static CArchive* Archive(Stream stream, int mode)
	{
		CArchive* archive = (CArchive*)Module1.@new(28u);
		*(int*)archive = ((IntPtr)GCHandle.Alloc(stream)).ToInt32();
		*(int*)((byte*)archive + 24) = mode;
		return archive;
	}

	[Fact]
	public void ItemIsReadyForFinalizationOnlyWhenNothingHoldsItBack()
	{
		CPPQItem* item = (CPPQItem*)Module1.@new(600u);
		CTrackFinalizationData* data = (CTrackFinalizationData*)Module1.@new(460u);
		bool[] ready = new bool[5];

		ready[0] = Module1.cPPQItemIsReadyForFinalization(item, data);
		foreach (int at in new[] { 452, 454 })
		{
			*((byte*)data + at) = 1;
			ready[at == 452 ? 1 : 2] = Module1.cPPQItemIsReadyForFinalization(item, data);
			*((byte*)data + at) = 0;
		}
		*((byte*)item + 496) = 1;
		ready[3] = Module1.cPPQItemIsReadyForFinalization(item, data);
		*((byte*)item + 12) = 1;
		*((byte*)item + 496) = 0;
		ready[4] = Module1.cPPQItemIsReadyForFinalization(item, data);

		Assert.Equal(new[] { true, false, false, false, false }, ready);
	}

	[Fact]
	public void ItemFlagsFollowFinishedFailedInQueueAndCancelled()
	{
		CPPQItem* item = (CPPQItem*)Module1.@new(600u);

		Assert.True(Module1.cPPQItemIsPending(item));
		Module1.ccj(item);
		Assert.True(Module1.cce(item) && !Module1.ccf(item));
		Module1.cPPQItemMarkFinished(item);
		Assert.True(Module1.ccf(item) && !Module1.cPPQItemIsPending(item));
		Module1.cPPQItemSetIsFinished(item, false);
		Module1.cPPQItemSetFailedInPpq(item, true);
		Assert.False(Module1.ccf(item) || Module1.cPPQItemIsPending(item));
		Module1.cPPQItemSetWasCanceled(item, false);
		Assert.False(Module1.cPPQItemWasCanceled(item));
		Module1.cPPQItemSetWasCanceled(item, true);
		Assert.True(Module1.cPPQItemWasCanceled(item));
	}

	[Fact]
	public void ManagedStateChecksCoverNoStateFailedStoppedAndProcessing()
	{
		CPPQItemWithManagedData* item = (CPPQItemWithManagedData*)Module1.@new(580u);
		ItemStateHandle* handle = Module1.AllocItemState((ItemStateHandle*)((byte*)item + 576));
		Func<string> check = () => $"{Module1.HasNoManagedState(item)} {Module1.IsFailedOrStopped(item)} {Module1.IsNotProcessing(item)}";

		string none = check();
		Module1.SetItemState(handle, new ManagedTormeraItemState { IsFailed = true });
		string failed = check();
		Module1.SetItemState(handle, new ManagedTormeraItemState { IsStopped = true });
		string stopped = check();
		Module1.SetItemState(handle, new ManagedTormeraItemState { IsProcessing = true });

		Assert.Equal(new[] { "True False True", "False True True", "False True True", "False False False" }, new[] { none, failed, stopped, check() });
	}

	[Fact]
	public void ConnectorRegistersWithTheReporterAndRunsItsThreadUntilDisconnected()
	{
		CPPQConnector* connector = (CPPQConnector*)Module1.@new(64u);
		Module1.constructThreadObject((CTThreadObject*)connector, () => Thread.Sleep(5));
		byte* reporter = (byte*)Module1.getConversionProgressReporter();

		Assert.True(Module1.cPPQConnectorConnect(connector));
		Assert.Contains((int)connector + 56, Module1.listenersOf((int*)(reporter + 104)));
		Assert.Contains((int)connector + 60, Module1.listenersOf((int*)(reporter + 20)));
		Assert.True(Module1.isThreadActive((CTThreadObject*)connector));
		Module1.cPPQConnectorDisconnect(connector);

		Assert.DoesNotContain((int)connector + 56, Module1.listenersOf((int*)(reporter + 104)));
		Assert.DoesNotContain((int)connector + 60, Module1.listenersOf((int*)(reporter + 20)));
		Assert.False(Module1.isThreadActive((CTThreadObject*)connector));
	}

	[Fact]
	public void ConnectorFailsWhenItsThreadCannotBeMade()
	{
		CPPQConnector* connector = (CPPQConnector*)Module1.@new(64u);

		Assert.False(Module1.cPPQConnectorConnect(connector));
		Assert.DoesNotContain((int)connector + 56, Module1.listenersOf((int*)((byte*)Module1.getConversionProgressReporter() + 104)));
	}

	[Fact]
	public void ResultsAndPlayersMapToConverterValuesAndUnknownOnesToDefaults()
	{
		CONVERSION_RESULT[] results = { CONVERSION_RESULT.SUCCESS, CONVERSION_RESULT.SUCCESS_WITH_ERRORS, CONVERSION_RESULT.FAILED, (CONVERSION_RESULT)9 };
		PLAYER_PROXY[] players = { PLAYER_PROXY.WMP, PLAYER_PROXY.ARCADE, PLAYER_PROXY.TORMERA, (PLAYER_PROXY)9 };

		Assert.Equal(new[] { 1, 2, 3, 0 }, results.Select(result => (int)Module1.toEConversionResults(result)));
		Assert.Equal(new[] { 0, 1, 2, -1 }, players.Select(player => (int)Module1.toEPlayer(player)));
	}

	[Fact]
	public void JobStatusClearsItsTextsAndLeavesProgressUnknown()
	{
		ATL.CString* status = Text("converting");
		ATL.CString* tooltip = Text("track 1");
		int percent = 40;

		Module1.cJobGetStatus(null, status, tooltip, &percent);

		Assert.Equal(new[] { "", "", "-1" }, new[] { Read((int)status), Read((int)tooltip), percent.ToString() });
	}

	[Fact]
	public void PictureTagsStoredAndLoadedComeBackByteForByteAndAShortArchiveThrows()
	{
		byte* stored = (byte*)Module1.@new(20u);
		byte* tags = (byte*)Module1.@new(72u);
		for (int i = 0; i < 72; i++)
		{
			tags[i] = (byte)(i * 7 + 1);
		}
		*(int*)(stored + 4) = (int)tags;
		*(int*)(stored + 8) = 3;
		MemoryStream stream = new MemoryStream();
		Module1.pictureTagArraySerialize((CPictureTagArgs*)stored, Archive(stream, 0));
		byte* loaded = (byte*)Module1.@new(20u);

		Module1.pictureTagArraySerialize((CPictureTagArgs*)loaded, Archive(new MemoryStream(stream.ToArray()), 1));
		CArchiveException error = Assert.Throws<CArchiveException>(() => Module1.pictureTagArraySerialize((CPictureTagArgs*)Module1.@new(20u), Archive(new MemoryStream(stream.ToArray(), 0, 40), 1)));

		Assert.Equal(3, *(int*)(loaded + 8));
		Assert.Equal(Enumerable.Range(0, 72).Select(i => tags[i]), Enumerable.Range(0, 72).Select(i => ((byte*)*(int*)(loaded + 4))[i]));
		Assert.Equal(3, error.m_cause);
	}

	[Fact]
	public void StringArrayAndVectorKeepEveryStringInOrder()
	{
		CStringArray* array = (CStringArray*)Module1.@new(20u);
		std.CStringVector* vector = (std.CStringVector*)Module1.@new(12u);
		int[] indices = new int[10];

		for (int i = 0; i < 10; i++)
		{
			ATL.CString* text = Text("s" + i);
			indices[i] = Module1.AddCString(array, text);
			if (i % 2 == 0)
			{
				Module1.PushBack(vector, text);
			}
			else
			{
				Module1.pushBack(vector, text);
			}
			Module1.destroyCString(text);
		}

		Assert.Equal(Enumerable.Range(0, 10), indices);
		Assert.Equal(Enumerable.Range(0, 10).Select(i => "s" + i), indices.Select(i => Read(*(int*)((byte*)array + 4) + i * 4)));
		Assert.Equal(Enumerable.Range(0, 10).Select(i => "s" + i), indices.Select(i => Read(*(int*)vector + i * 4)));
		Module1.DestroyVector(vector);
		Assert.Equal(0, *(int*)vector);
	}

	[Fact]
	public void ClearingATreeLeavesAnEmptyHead()
	{
		std.TreeNode* head = Module1.buyHeadNode(null);
		std.TreeNode* root = Module1._Allocate((std.TreeAllocator*)null, 1u);
		std.TreeNode* child = Module1._Allocate((std.TreeAllocator*)null, 1u);
		int* tree = (int*)Module1.@new(8u);
		*(int*)root = (int)child;
		*(int*)((byte*)root + 4) = (int)head;
		*(int*)((byte*)root + 8) = (int)head;
		*(int*)child = (int)head;
		*(int*)((byte*)child + 4) = (int)root;
		*(int*)((byte*)child + 8) = (int)head;
		*(int*)((byte*)head + 4) = (int)root;
		tree[0] = (int)head;
		tree[1] = 2;

		Module1.clear((std.Tree*)tree);

		Assert.Equal(new[] { (int)head, (int)head, (int)head, 0x0101, 0 }, new[] { *(int*)head, *(int*)((byte*)head + 4), *(int*)((byte*)head + 8), *(ushort*)((byte*)head + 12), tree[1] });
	}

	[Fact]
	public void CriticalSectionInitGivesZeroThenTheWin32ErrorAsHresult()
	{
		CCriticalSection* section = (CCriticalSection*)Module1.@new(40u);

		Assert.Equal(0, Module1.initCriticalSection(section));
		Assert.Equal(unchecked((int)0x800704DF), Module1.initCriticalSection(section));
	}

	[Fact]
	public void MemoryAndOleFailuresThrowTheirOwnExceptions()
	{
		Assert.Throws<OutOfMemoryException>(() => Module1.afxThrowMemoryOrOleException(unchecked((int)0x8007000E)));
		Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COleException>(() => Module1.afxThrowMemoryOrOleException(unchecked((int)0x80004005))).m_sc);
	}

	[Fact]
	public void AlignedBlockComesBackToItsRawAddressAndAnOversizedCountThrows()
	{
		void* block = Module1.AllocateAligned(5000u);
		void* raw = block;
		uint bytes = 5000u;

		Module1.AdjustAlignedAllocation(&raw, &bytes);

		Assert.Equal(0, (int)block % 32);
		Assert.Equal(*(int*)((byte*)block - 4), (int)raw);
		Assert.InRange((int)block - (int)raw, 4, 35);
		Assert.Equal(5035u, bytes);
		Assert.Throws<OutOfMemoryException>(() => Module1.AllocateCStrings(null, 0x40000000u));
	}
}
