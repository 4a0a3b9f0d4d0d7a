/*
 * Declares the interface to the native mtapi.dll for talking to a mobile handset: ANSI structs
 * laid out field by field, the notification codes the DLL reports, the function codes it can be
 * asked about, and the exported functions. The class holds no state of its own; all session state
 * lives inside the DLL. As SendForm uses it, a session runs mtGetDLLVersion, then
 * mtGetAutoDetectInfo and mtSetHandset, then hsOpen with a window and message number, then
 * hsSetComState, the passcode calls and an hsStart… call, and ends with hsCloseConnection and
 * hsClose.
 */
using System;
using System.Runtime.InteropServices;

// ----------------------------------------------------------------------------
//	mtapi.dll P/Invoke Ver2.0対応C# Version 2007.04.13
//


// ----------------------------------------------------------------------------
//	MTAPI.dll
//	MTAPI.cs
class MTAPI
{
	// ------------------------------------------------------------------------
	//	データ受け渡し用の構造体宣言
	// ------------------------------------------------------------------------
	
	//	携帯電話機リスト
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct PFCPHandsetList{
		/// <summary>
		/// ByValTStr fields are fixed inline ANSI buffers, and SizeConst counts the terminator, so
		/// Name holds at most 47 characters and the other fields at most 15; the order and sizes
		/// must match the native layout exactly.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=48)]public string Name;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=16)]public string Code;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=16)]public string Career;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=16)]public string Maker;
	}
	
	// ポートリスト
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct PFCPPortList{
		/// <summary>
		/// PortNum is the value SendForm passes straight to hsSetComState after auto-detection.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=60)]public string Name;
		public int PortNum;
	}
	
	// バッファリスト（hsStartPutFilesB() 使用時の送信ファイル指定構造体）
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct PFCPBuffList{
		/// <summary>
		/// These are raw pointers that are not marshaled for the caller, so the caller allocates
		/// and frees the name and data memory; BuffLen gives the byte length of Buff.
		/// </summary>
		public IntPtr FileName;
		public IntPtr Buff;
		public int BuffLen;
	};
	
	// 日付型（PFCPFileList構造体内で使用）
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct PFCPDate{
		/// <summary>
		/// Six ints in this order, embedded by value twice at the end of PFCPFileList.
		/// </summary>
		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;
	}

	// ファイルリスト
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct PFCPFileList{
		/// <summary>
		/// Sequential layout, so any reordering or resizing here changes every later field offset;
		/// the text fields are fixed 256- or 512-character inline buffers and the two dates are
		/// stored inline.
		/// </summary>
		public uint FileID;
		public uint FolderID;
		public uint FileSize;
		public int Protect;
		public uint Tag;
		public IntPtr Data;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]public string FileName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]public string FolderName;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]public string Title;
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=512)]public string LocalFileName;
		public PFCPDate CreatedDate;
		public PFCPDate UpdatedDate;
	};
	
	
	// --------------------------------------------------------------------
	//	メッセージ（ハンドセットから受け取るメッセージ）
	// --------------------------------------------------------------------
	public enum MESSAGE:uint {
		/// <summary>
		/// These arrive as the WPARAM of the window message registered through hsOpen; SendForm
		/// closes its window on the 0x0000–0x0008 group.
		/// </summary>
		ER_PFCP_SUCCESS	                = 0x0000,
		ER_PFCP_CANCEL	                = 0x0001,
		ER_PFCP_STOP	                = 0x0002,
		ER_PFCP_TIMEOUT	                = 0x0003,
		ER_PFCP_BADMODEL                = 0x0004,
		ER_PFCP_COMERROR                = 0x0005,
		ER_PFCP_MEMERROR                = 0x0006,
		ER_PFCP_BADCODE                 = 0x0007,
		ER_PFCP_FILEERROR               = 0x0008,
		
		/// <summary>
		/// Progress codes; SendForm reads LPARAM as a progress value in the low 16 bits and a
		/// maximum in the high 16 bits.
		/// </summary>
		ER_PFCP_SETTING                 = 0x1000,
		ER_PFCP_STARTSEND               = 0x1001,
		ER_PFCP_SENDING                 = 0x1002,
		ER_PFCP_ENDSEND                 = 0x1003,
		ER_PFCP_STARTRECEIVE            = 0x1011,
		ER_PFCP_RECEIVING               = 0x1012,
		ER_PFCP_ENDRECEIVE              = 0x1013,
		ER_PFCP_RECEIVEFILEINFO         = 0x1014,
		
		/// <summary>
		/// SendForm handles this group in the same way as the matching success, cancel and
		/// communication-error codes above.
		/// </summary>
		ER_PFCP_KC_SUCCESS              = 0x1F00,
		ER_PFCP_KC_CANCEL               = 0x1F01,
		ER_PFCP_KC_COMERROR             = 0x1F02,
		
		/// <summary>
		/// These ask for input on the handset itself; SendForm only shows a prompt and keeps
		/// waiting for later messages.
		/// </summary>
		ER_PFCP_NEEDOPARATION           = 0x2000,
		ER_PFCP_INPUTPASSWORD           = 0x2001,
		ER_PFCP_INPUTVALIDATION         = 0x2002,
		ER_PFCP_INPUTPASSVALID          = 0x2003
	};
	//--------------------------------------------------------------------
	//	申請する機能はこちらから
	//--------------------------------------------------------------------
	public enum FUNCTION:int {
		/// <summary>
		/// Passed as int to hsCanUseFunctionE and hsNeedSecNumE to ask about one operation before
		/// starting it.
		/// </summary>
		HS_MT_SetPath				= 0x000E,
		HS_MT_OpenConnection    	= 0x0100,
		HS_MT_StartPutFiles			= 0x0101,
		HS_MT_StartPutFilesB		= 0x0102,
		HS_MT_StartGetFileList  	= 0x0201,
		HS_MT_StartGetFiles			= 0x0202,
		HS_MT_StartGetAllPictures	= 0x0203,
		HS_MT_StartGetAllRingtones	= 0x0204,
		HS_MT_StartGetAllMovies		= 0x0205,
		HS_MT_StartDeleteFiles		= 0x0301,
		HS_MT_StartMakeFolder		= 0x0401
	};



//	MTAPI.dllのEXPORT部
	[DllImport("mtapi.dll")]
	public static extern int mtGetDLLVersion();
	/// <summary>
	/// The caller allocates an array of Num elements; [Out] copies the native results back into it
	/// on return.
	/// </summary>
	[DllImport("mtapi.dll")]
	public static extern int mtGetPortList([Out][MarshalAs(UnmanagedType.LPArray)] PFCPPortList[] PortList, int Num);

	/// <summary>
	/// The caller must create the StringBuilder with a capacity of at least MaxLength, because the
	/// native side writes into that buffer.
	/// </summary>
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern int mtGetCareerList(string Maker,System.Text.StringBuilder CareerList,int MaxLength);
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern int mtGetMakerList(string Career,System.Text.StringBuilder MakerList,int MaxLength);
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern int mtGetHandsetList(string Career,string Maker,[Out][MarshalAs(UnmanagedType.LPArray)] PFCPHandsetList[] HandsetList, int Num);
	/// <summary>
	/// The struct is passed by reference in the same layout that mtGetAutoDetectInfo fills.
	/// </summary>
	[DllImport("mtapi.dll")]
	public static extern bool mtSetHandset(ref PFCPHandsetList Handset);
	[DllImport("mtapi.dll")]
	public static extern bool mtGetAutoDetectInfo(out PFCPPortList Port, out PFCPHandsetList Handset);

	/// <summary>
	/// Registers the window handle and message number the DLL uses for its notifications, which
	/// MTAPIForm.WndProc turns into MTAPIEvent; the window handle must already exist.
	/// </summary>
	[DllImport("mtapi.dll")]
	public static extern bool hsOpen(IntPtr hWnd, uint wmID);
	[DllImport("mtapi.dll")]
	public static extern bool hsClose();
	
	[DllImport("mtapi.dll")]
	public static extern bool hsCanUseFunctionE(int Func);
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern bool hsSetTempDirectory(string Directory);
	[DllImport("mtapi.dll")]
	public static extern bool hsSetSecNum(int SecNum);
	[DllImport("mtapi.dll")]
	public static extern bool hsSetSecNumEx(int SecNum, int Length);
	[DllImport("mtapi.dll")]
	public static extern bool hsNeedSecNumE(int Func);
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern int hsCheckFileType(string Type);
	[DllImport("mtapi.dll")]
	public static extern uint hsGetDisplaySize();
	[DllImport("mtapi.dll")]
	public static extern bool hsSetComState(int Port, int Speed, int TimeOut);
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern bool hsGetHandsetInfo(System.Text.StringBuilder Career,int cMaxLength, System.Text.StringBuilder Phone,int pMaxLength);
	[DllImport("mtapi.dll")]
	public static extern uint hsGetComSpeed();
	[DllImport("mtapi.dll")]
	public static extern bool hsSetPath(ref PFCPFileList Path);

	[DllImport("mtapi.dll")]
	public static extern bool hsSetPictureSize(int Width, int Height, int Size, uint flag);

	[DllImport("mtapi.dll")]
	public static extern bool hsOpenConnection();
	[DllImport("mtapi.dll")]
	public static extern bool hsCloseConnection();

	/// <summary>
	/// One ANSI string holding several paths; SendForm separates them with "\n".
	/// </summary>
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern bool hsStartPutFiles(string FileList);
	/// <summary>
	/// BuffList points to an unmanaged array of Num PFCPBuffList entries that the caller must build
	/// itself.
	/// </summary>
	[DllImport("mtapi.dll")]
	public static extern bool hsStartPutFilesB(IntPtr BuffList, int Num);
	/// <summary>
	/// These IntPtr parameters get no automatic conversion, so the caller must allocate Num
	/// PFCPFileList-sized entries in unmanaged memory and marshal them by hand.
	/// </summary>
	[DllImport("mtapi.dll")]
	public static extern bool hsStartGetFileList(IntPtr FileList, int Num);
	[DllImport("mtapi.dll")]
	public static extern bool hsStartGetFiles(IntPtr FileList, int Num);
	[DllImport("mtapi.dll")]
	public static extern bool hsStartGetAllPictures(IntPtr FileList, int Num);
	[DllImport("mtapi.dll")]
	public static extern bool hsStartGetAllRingtones(IntPtr FileList, int Num);
	[DllImport("mtapi.dll")]
	public static extern bool hsStartGetAllMovies(IntPtr FileList, int Num);

	[DllImport("mtapi.dll")]
	public static extern bool hsStartDeleteFiles(IntPtr FileList, int Num);
	[DllImport("mtapi.dll", CharSet=CharSet.Ansi)]
	public static extern bool hsStartMakeFolder(ref PFCPFileList ParentPath, string FolderName);

	[DllImport("mtapi.dll")]
	public static extern bool hsStopPut();
	[DllImport("mtapi.dll")]
	public static extern bool hsStopGet();

	/// <summary>
	/// SendForm checks hsIsConnect before calling hsCloseConnection when its window closes.
	/// </summary>
	[DllImport("mtapi.dll")]
	public static extern bool hsIsBusy();
	[DllImport("mtapi.dll")]
	public static extern bool hsIsConnect();
}
