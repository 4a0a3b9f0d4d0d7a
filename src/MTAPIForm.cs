/*
 * Provides a hidden-window base form that turns Win32 messages into .NET events. The DLL notifies
 * through WM_MTAPI, which WndProc raises as MTAPIEvent with WPARAM and LPARAM copied as unsigned
 * values. Device changes are re-posted to the form as WM_LISTUP and raised later as
 * DeviceChangedEvent.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

/// <summary>
/// MTAPIEventHandlerで通知される引数
/// </summary>
public class MTAPIEventArgs : EventArgs
{
	/// <summary>
	/// WPARAMの内容（通信状態）
	/// </summary>
	public uint WPARAM;
	/// <summary>
	/// LPARAMの内容（送受信数）
	/// </summary>
	public uint LPARAM;
}

/// <summary>
/// MTAPIのメッセージを受け取るためのForm
/// </summary>
public class MTAPIForm : Form
{
	//***************************************************
	//  見えないフォームクラス
	//***************************************************
	[ DllImport("USER32.DLL") ]
	static extern int PostMessage(IntPtr handle, uint message, IntPtr wp, IntPtr lp);

	/// <summary>
	/// MTAPIからのイベントを通知するハンドラ
	/// </summary>
	public delegate void MTAPIEventHandler(object sender, MTAPIEventArgs e);
	/// <summary>
	/// Standard Win32 message number for device-change notifications.
	/// </summary>
	private const uint WM_DEVICECHANGE = 0x0219;
	/// <summary>
	/// メッセージ番号
	/// </summary>
	protected const uint WM_APP = 0x8000;
	/// <summary>
	/// メッセージ番号
	/// </summary>
	protected uint WM_MTAPI = WM_APP + 0x0000;
	/// <summary>
	/// メッセージ番号
	/// </summary>
	protected uint WM_LISTUP = WM_APP + 0x0001;
	/// <summary>
	/// MTAPIイベント
	/// </summary>
	private MTAPIEventHandler myEvent = null;
	/// <summary>
	/// The add and remove accessors wrap the handler in a new delegate of the same type and combine
	/// it into the private field, which WndProc invokes.
	/// </summary>
	public event MTAPIEventHandler MTAPIEvent
	{
		add
		{
		   myEvent += new MTAPIEventHandler(value);
		}
		remove
		{
		   myEvent -= new MTAPIEventHandler(value);
		}
	}
	/// <summary>
	/// 接続状況が変化した時のイベントハンドラ
	/// </summary>
	public delegate void DeviceChangedEventHandler(object sender, EventArgs e);
	/// <summary>
	/// USBの接続状況が変化した時のイベント
	/// </summary>
	private DeviceChangedEventHandler myDeviceChangedEvent = null;
	public event DeviceChangedEventHandler DeviceChangedEvent
	{
		add
		{
		   myDeviceChangedEvent += new DeviceChangedEventHandler(value);
		}
		remove
		{
		   myDeviceChangedEvent -= new DeviceChangedEventHandler(value);
		}
	}
	/// <summary>
	/// ウィンドウプロシージャ
	/// </summary>
	protected override void WndProc(ref Message m)
	{
	    MTAPIEventArgs e;

	    // Only two WParam values are acted on; posting WM_LISTUP to this form defers
	    // DeviceChangedEvent until the current message has finished processing.
	    if(m.Msg == WM_DEVICECHANGE){
			//	接続処理完了。自動認識不可（USB非対応ハンドセット）
			if((int)m.WParam == 0x8000 || (int)m.WParam == 0x8004){
				PostMessage(this.Handle, WM_LISTUP, m.WParam, m.LParam);
			}
	    }else if(m.Msg == WM_MTAPI){
			if (myEvent != null){
				e = new MTAPIEventArgs();
				// The message parameters are narrowed through int to 32-bit unsigned values, which
				// is the width the MESSAGE codes and the LPARAM split use.
				e.WPARAM = (uint)(int)m.WParam;
				e.LPARAM = (uint)(int)m.LParam;
				myEvent(this, e);
			}
	    }else if(m.Msg == WM_LISTUP){
			if (myDeviceChangedEvent != null){
				myDeviceChangedEvent(this, new EventArgs());
			}
	    }
	    // Every message, handled or not, still reaches the base Form procedure so normal window
	    // behaviour is kept.
	    base.WndProc(ref m);
	}
}
