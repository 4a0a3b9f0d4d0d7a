/*
 * Loads and saves per-user settings under one current-user registry key. The constructor fills the
 * four text boxes from stored values, and OK parses three of them as integers and writes all four
 * back. Cancel closes without writing. SendForm reads the same key, so value names and types here
 * must stay in step with it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MobileFileWriter
{
    public partial class SettingForm : Form
    {
		/// <summary>
		/// SendFormが暗証番号などを読み込むレジストリキー
		/// </summary>
		private const string RegKeyName = @"Software\Dordelix\MobileFileWriter";

        public SettingForm()
        {
            InitializeComponent();

            // レジストリから暗証番号などを読み込む（無い値は "" と 0 のまま）
            RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(RegKeyName, false);
            // OpenSubKey returns null until the first OK creates the key, so the designer defaults
            // stay: an empty PIN box and "0" in the others.
            if (myRegKey != null)
            {
				// The PIN is stored as a string, so leading zeros such as "0012" survive a save
				// and reload.
				tbSecNum.Text = (string)myRegKey.GetValue("SecNum", "");
				tbTrPd.Text = myRegKey.GetValue("TrPd", 0).ToString();
				tbWidth.Text = myRegKey.GetValue("Width", 0).ToString();
				tbHeight.Text = myRegKey.GetValue("Height", 0).ToString();
                myRegKey.Close();
            }
        }

        // OKボタン
        private void btnOK_Click(object sender, System.EventArgs e)
        {
	        int TrPd, sizeWidth, sizeHeight;
	        // All three boxes are parsed before anything is written. Empty or non-numeric text
	        // such as "x" throws, which leaves the registry untouched and the dialog open.
	        try{
		        TrPd = Convert.ToInt32(tbTrPd.Text);
		        sizeWidth = Convert.ToInt32(tbWidth.Text);
		        sizeHeight = Convert.ToInt32(tbHeight.Text);
	        }catch{
		        System.Windows.Forms.MessageBox.Show(
			        "転送オプションと画像サイズには数値を入力してください。",
			        Text,
			        System.Windows.Forms.MessageBoxButtons.OK,
			        System.Windows.Forms.MessageBoxIcon.Error
			    );
		        return;
	        }

	        // SendFormがキャストする型（文字列とDWORD）で書き込む
	        RegistryKey myRegKey = Registry.CurrentUser.CreateSubKey(RegKeyName);
	        myRegKey.SetValue("SecNum", tbSecNum.Text, RegistryValueKind.String);
	        myRegKey.SetValue("TrPd", TrPd, RegistryValueKind.DWord);
	        myRegKey.SetValue("Width", sizeWidth, RegistryValueKind.DWord);
	        myRegKey.SetValue("Height", sizeHeight, RegistryValueKind.DWord);
	        myRegKey.Close();
	        // When the form is shown modeless, as the tests do, Close also disposes it.
	        Close();
        }

        // キャンセルボタン
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
	        Close();
        }
    }
}
