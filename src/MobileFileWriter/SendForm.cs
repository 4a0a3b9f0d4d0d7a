/*
 * Sends the files named on the command line to an auto-detected handset and shows progress. The
 * constructor loads passcode, transfer option and picture size from the registry. On Load the form
 * checks the DLL version, detects the handset, registers itself with hsOpen, sets the port and
 * passcode, and starts the transfer. MTAPIEvent then drives the status text and progress bar, and
 * closes the window on terminal codes. When the form closes, any open connection and the DLL
 * session are ended.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace MobileFileWriter
{
    public partial class SendForm : MTAPIForm
    {
		/// <summary>
		/// The encoding is major*1000+minor, so 950 means 0.950.
		/// </summary>
		private const int MTAPIVer = 950;	//申請するバージョンはここで設定
		private const string AppName = "MobileFileWriter";

        /// <summary>
        /// Counts ER_PFCP_STARTSEND notifications, giving the "n-th file" number in the status
        /// text.
        /// </summary>
        int n;			//送ったファイル数
		string SecNum;	//暗証番号
		int TrPd;		//転送オプション
		int sizeWidth;	//画像サイズ（横）
		int sizeHeight;	//画像サイズ（縦）
		
        public SendForm()
        {
            InitializeComponent();

            // レジストリから暗証番号などを読み込む
            RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"Software\Dordelix\MobileFileWriter", false);
            // If the key is missing, every setting falls back to an empty passcode and zeros.
            if (myRegKey != null)
            {
				SecNum = (string)myRegKey.GetValue("SecNum");
				TrPd = (int)myRegKey.GetValue("TrPd");
				sizeWidth = (int)myRegKey.GetValue("Width");
				sizeHeight = (int)myRegKey.GetValue("Height");
                myRegKey.Close();
            }
            else
            {
				SecNum = "";
				TrPd = 0;
				sizeWidth = 0;
				sizeHeight = 0;
            }
        }

        // キャンセルボタン
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
	        Close();
        }

        private void SendForm_FormClosed(object sender, FormClosedEventArgs e)
        {
	        // ポート接続の終了
	        if(MTAPI.hsIsConnect()){
		        MTAPI.hsCloseConnection();
	        }
	        // 携帯との関連を全部終了
	        MTAPI.hsClose();
        }

        private void SendForm_Load(object sender, System.EventArgs e)
        {
	        bool flag;
	        int VerNo = MTAPI.mtGetDLLVersion();
	        // Accepts only major version 0 with minor of at least 950: 955 passes, 940 fails the
	        // minimum, and 1002 fails because 1002/1000 is 1.
	        if( (VerNo / 1000 != 0) || (VerNo < MTAPIVer) ){
		        System.Windows.Forms.MessageBox.Show(
			        "M.T.APIのバージョンを確認してください。\nご利用可能なバージョンは "
			      + (MTAPIVer / 1000).ToString() + "."
			      + (MTAPIVer % 1000).ToString() + "～"
			      + (MTAPIVer / 1000).ToString() + ".999 ですが、\n"
			      + "ご利用のバージョンは "
			      + (VerNo / 1000).ToString() + "."
			      + (VerNo % 1000).ToString() + "です。",
			        SendForm.AppName,
			        System.Windows.Forms.MessageBoxButtons.OK,
			        System.Windows.Forms.MessageBoxIcon.Error
			    );
		        Close();
		        return;
	        }

	        // 自動認識を行う
	        MTAPI.PFCPPortList Port = new MTAPI.PFCPPortList();
	        MTAPI.PFCPHandsetList Handset = new MTAPI.PFCPHandsetList();
	        // Repeats until detection and mtSetHandset both succeed, or until the user cancels or
	        // chooses to quit; answering "No" after a failed mtSetHandset leaves flag false and
	        // detects again.
	        do{
		        flag = MTAPI.mtGetAutoDetectInfo(out Port, out Handset);
		        if(!flag){
			        DialogResult result =  System.Windows.Forms.MessageBox.Show(
				        "携帯電話を接続してください。",
				        SendForm.AppName,
				        System.Windows.Forms.MessageBoxButtons.OKCancel,
				        System.Windows.Forms.MessageBoxIcon.Warning
				    );
			        if(result == DialogResult.Cancel){
				        Close();
				        return;
				    }
		        }else{
			        // Detection runs a second time on success, and the Port and Handset from this
			        // second call are the ones that are used.
			        flag = MTAPI.mtGetAutoDetectInfo(out Port, out Handset);
			        if(flag){
				        flag = MTAPI.mtSetHandset(ref Handset);
				        if(!flag){
					        DialogResult result = System.Windows.Forms.MessageBox.Show(
						        "自動認識に対応していない携帯電話のようです。\n"
						      + "終了しますか？",
						        SendForm.AppName,
						        System.Windows.Forms.MessageBoxButtons.YesNo,
						        System.Windows.Forms.MessageBoxIcon.Question
						    );
					        if(result == DialogResult.Yes){
						        Close();
						        return;
						    }
					    }else{
						        this.Text = SendForm.AppName
								  + " - "
								  + Handset.Name
								  + "(" + Handset.Career +")";
					    }
				    }
			    }
		    }while(!flag);

	        // mtApiの初期化、C#の場合は、このアプリケーションが画面にメッセージを表示するための
	        //            各エラーメッセージを自動取得するようにWindowをコントロールに登録する
	        flag = MTAPI.hsOpen(this.Handle, this.WM_MTAPI);

	        // 通信ポートの設定
	        if(flag){
		        // ここでは取得したポート番号のみ設定
		        flag = MTAPI.hsSetComState(Port.PortNum, 3, 3000);
	        }
	

	        // 送信に暗証番号が必要な場合には、暗証番号を設定する
	        if(flag && MTAPI.hsNeedSecNumE((int)MTAPI.FUNCTION.HS_MT_StartPutFiles)){
		        // A non-numeric or null passcode makes the conversion or the Length access throw,
		        // and the catch then sets 1234 with length 4.
		        try{
			        // The length is passed separately so leading zeros survive: "0123" becomes 123
			        // with length 4.
			        int SecNumInt = Convert.ToInt32(SecNum);
			        MTAPI.hsSetSecNumEx(SecNumInt, SecNum.Length);
		        }catch{
			        MTAPI.hsSetSecNumEx(1234, 4);
		        }
	        }

	        // ファイルアップロード機能が使用可能か
	        if(MTAPI.hsCanUseFunctionE((int)MTAPI.FUNCTION.HS_MT_StartPutFiles)){
		        // 携帯に転送する
		        if(flag){
			        // i counts the file arguments, and FileString joins them with "\n": exe a.jpg
			        // b.jpg gives "a.jpg\nb.jpg" and i = 2.
			        int i = 0;
			        String FileString="";

			        String[] commandLine = Environment.GetCommandLineArgs();
			        n = 0;
			        for(int k = 1; k< commandLine.Length; k++){
				        if(i > 0){
					        FileString += "\n";
				        }
				        FileString += commandLine[k];
				        i++;
			        }

			        // flag is reset so that both "no files" and a failed hsStartPutFiles fall
			        // through to the failure message below.
			        flag = false;
			        if(i > 0){
				        // TrPd is passed as the flag argument, and the size comes from the
				        // registry; the return value is not checked.
				        MTAPI.hsSetPictureSize(sizeWidth, sizeHeight,0,(uint)TrPd);
				        if(MTAPI.hsStartPutFiles(FileString)){
					        flag = true;
				        }
			        }
		        }
		        // This runs even if hsOpen, hsSetComState or the file start failed earlier.
		        if(!flag){
			        System.Windows.Forms.MessageBox.Show(
				        "通信開始に失敗しました。",
				        SendForm.AppName,
				        System.Windows.Forms.MessageBoxButtons.OK,
				        System.Windows.Forms.MessageBoxIcon.Error
				    );
			        Close();
			        return;
		        }
	        }else{
		        // Reached whenever the handset reports that file upload is unavailable, whatever
		        // the earlier steps returned.
		        System.Windows.Forms.MessageBox.Show(
			        "非対応機種です。\n"
			      + Handset.Career + " " + Handset.Name,
			        SendForm.AppName,
			        System.Windows.Forms.MessageBoxButtons.OK,
			        System.Windows.Forms.MessageBoxIcon.Error
			    );
		        Close();
		        return;
	        }
        }
 
        private void SendForm_MTAPIEvent(object sender, MTAPIEventArgs e)
        {
	        // LPARAM packs progress into two 16-bit halves: 0x00640032 gives Value 50 and Max 100.
	        ushort Value = (ushort)(e.LPARAM & 0xFFFF);
	        ushort Max = (ushort)((e.LPARAM) >> 16 );

			// Terminal codes close the form, progress codes update the display, and handset-input
			// codes only change the status text.
			switch(e.WPARAM){
				// 終了処理の場合
				case (int)MTAPI.MESSAGE.ER_PFCP_SUCCESS:
				case (int)MTAPI.MESSAGE.ER_PFCP_KC_SUCCESS:
					lStatus.Text = "";
					Close();
					return;
				case (int)MTAPI.MESSAGE.ER_PFCP_CANCEL:
				case (int)MTAPI.MESSAGE.ER_PFCP_KC_CANCEL:
					Close();
					return;
				case (int)MTAPI.MESSAGE.ER_PFCP_STOP:
					System.Windows.Forms.MessageBox.Show(
						"通信が中断されました。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Information
					);
					Close();
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_TIMEOUT:
					System.Windows.Forms.MessageBox.Show(
						"通信がタイムアウトしました。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error
					);
					Close();
					return;
				case (int)MTAPI.MESSAGE.ER_PFCP_BADMODEL:
					System.Windows.Forms.MessageBox.Show(
						"携帯の機種が間違っています。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error
					);
					Close();
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_COMERROR:
					System.Windows.Forms.MessageBox.Show(
						"通信エラー。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error
					);
					Close();
					return;
				case (int)MTAPI.MESSAGE.ER_PFCP_KC_COMERROR:
					System.Windows.Forms.MessageBox.Show(
						"通信エラー(再度実行してみてください)。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error
					);
					Close();
					return;
				case (int)MTAPI.MESSAGE.ER_PFCP_MEMERROR:
					System.Windows.Forms.MessageBox.Show(
						"メモリの確保に失敗しました。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error
					);
					Close();
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_BADCODE:
					System.Windows.Forms.MessageBox.Show(
						"暗証番号が違います。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Information
					);
					// Restarting the executable with no arguments opens SettingForm, according to
					// Program.Main, so the passcode can be re-entered.
					System.Diagnostics.Process.Start(Application.ExecutablePath);
					Close();
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_FILEERROR:
					System.Windows.Forms.MessageBox.Show(
						"ファイルの読み込みに失敗しました。",
						SendForm.AppName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error
					);
					Close();
					break;

			    // 送信処理の場合
			    case (int)MTAPI.MESSAGE.ER_PFCP_SETTING:
				    lStatus.Text = "通信設定中：" + Value.ToString() + "/" + Max.ToString();
				    break;
			    case (int)MTAPI.MESSAGE.ER_PFCP_STARTSEND:
				    n++;
				    lStatus.Text = n.ToString() + "ファイル目：" + Value.ToString() + "/" + Max.ToString();
				    // Maximum is set before Value so that Value stays within the range the
				    // ProgressBar allows.
				    pbProgress.Maximum = Max;
				    pbProgress.Value = Value;
				    break;
			    case (int)MTAPI.MESSAGE.ER_PFCP_SENDING:
			    case (int)MTAPI.MESSAGE.ER_PFCP_ENDSEND:
				    lStatus.Text = n.ToString() + "ファイル目：" + Value.ToString() + "/" + Max.ToString();
				    pbProgress.Maximum = Max;
				    pbProgress.Value = Value;
				    break;

				//追加の操作処理
				case (int)MTAPI.MESSAGE.ER_PFCP_NEEDOPARATION:
					lStatus.Text = "通信を続けるには携帯の操作が必要です。";
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_INPUTPASSWORD:
					lStatus.Text = "暗証番号を携帯に入力してください。";
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_INPUTVALIDATION:
					lStatus.Text = "認証番号(0000)を携帯に入力してください。";
					break;
				case (int)MTAPI.MESSAGE.ER_PFCP_INPUTPASSVALID:
					lStatus.Text = "暗証番号・認証番号(0000)を携帯に入力してください。";
					break;
				default:
					// Unlisted codes with bits 0xF000 clear count as errors and close the form:
					// 0x0009 closes it, while 0x1014 is ignored.
					if((e.WPARAM & 0xF000) == 0){
						System.Windows.Forms.MessageBox.Show(
							"不明なエラー。",
							SendForm.AppName,
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Error
						);
						Close();
					}
					break;
			}
	        return;
        }
    }
}
