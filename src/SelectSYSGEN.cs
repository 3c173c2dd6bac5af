/*
 * Shows a fixed list of names with check boxes and hands the ticked names back to the caller. OK
 * appends the text of each checked item to the public SysgenArray, sets DialogResult to OK and
 * closes. Cancel sets DialogResult to Cancel and closes without adding anything.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CEFileWiz
{
	public class SelectSYSGEN :System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox checkedListBox1;

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Created in the constructor, so a caller reading it after Cancel finds an empty list
		/// rather than null.
		/// </summary>
		public System.Collections.ArrayList SysgenArray;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectSYSGEN()
		{
			//
			// Required for Windows Form Designer support
			//
			SysgenArray = new ArrayList();
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Items.AddRange(new object[] {
            "SYSGEN_ACCESSIB",
            "SYSGEN_ACM_GSM610",
            "SYSGEN_ACM_MSFILTER",
            "SYSGEN_AGFA_FONT_CHS",
            "SYSGEN_AGFA_FONT_CHT",
            "SYSGEN_AS_FILE",
            "SYSGEN_AS_POOM",
            "SYSGEN_ASP",
            "SYSGEN_ATL",
            "SYSGEN_AUDIO",
            "SYSGEN_AUDIO_ACM",
            "SYSGEN_AUTH",
            "SYSGEN_AUTH_KERBEROS",
            "SYSGEN_AUTH_NTLM",
            "SYSGEN_AUTH_SCHANNEL",
            "SYSGEN_AUTORAS",
            "SYSGEN_AYGSHELL",
            "SYSGEN_BATTERY",
            "SYSGEN_BINFS",
            "SYSGEN_BRIDGE",
            "SYSGEN_BTH",
            "SYSGEN_BTH_AG",
            "SYSGEN_BTH_CSR_ONLY",
            "SYSGEN_BTH_GATEWAY",
            "SYSGEN_BTH_HID_KEYBOARD",
            "SYSGEN_BTH_HID_MOUSE",
            "SYSGEN_BTH_MODEM",
            "SYSGEN_BTH_PAN",
            "SYSGEN_BTH_SDIO_ONLY",
            "SYSGEN_BTH_UART_ONLY",
            "SYSGEN_BTH_USB_ONLY",
            "SYSGEN_CEPLAYER",
            "SYSGEN_CERDISP",
            "SYSGEN_CERTS",
            "SYSGEN_CERTS_PFX",
            "SYSGEN_CHAJEIIM",
            "SYSGEN_CHT_FONTS",
            "SYSGEN_CMD",
            "SYSGEN_COM_STG_COM",
            "SYSGEN_COM_STG_DCOM",
            "SYSGEN_COMMCTRL",
            "SYSGEN_COMMCTRL_ANIMATE",
            "SYSGEN_COMMDLG",
            "SYSGEN_CONNMC",
            "SYSGEN_CONSOLE",
            "SYSGEN_CORELOC",
            "SYSGEN_CORESTRA",
            "SYSGEN_CPP_EH_AND_RTTI",
            "SYSGEN_CREDMAN",
            "SYSGEN_CRYPTMSG",
            "SYSGEN_CRYPTO",
            "SYSGEN_CRYPTO_DSSDH",
            "SYSGEN_CRYPTO_SCWCSP",
            "SYSGEN_CTLPNL",
            "SYSGEN_CURSOR",
            "SYSGEN_D3DM",
            "SYSGEN_DCOM",
            "SYSGEN_DCOM_REMOTEACCESS",
            "SYSGEN_DDRAW",
            "SYSGEN_DDVD_SAMPLES",
            "SYSGEN_DEVICE",
            "SYSGEN_DEVMGMT",
            "SYSGEN_DIRECTDVD",
            "SYSGEN_DISPLAY",
            "SYSGEN_DNSAPI",
            "SYSGEN_DOTNET",
            "SYSGEN_DOTNET_SUPPORT",
            "SYSGEN_DSHOW",
            "SYSGEN_DSHOW_ACMWRAP",
            "SYSGEN_DSHOW_AVI",
            "SYSGEN_DSHOW_DISPLAY",
            "SYSGEN_DSHOW_DMO",
            "SYSGEN_DSHOW_ERRORS",
            "SYSGEN_DSHOW_ICM",
            "SYSGEN_DSHOW_IMAADPCM",
            "SYSGEN_DSHOW_MP3",
            "SYSGEN_DSHOW_MPEGA",
            "SYSGEN_DSHOW_MPEGSPLITTER",
            "SYSGEN_DSHOW_MPEGV",
            "SYSGEN_DSHOW_MSADPCM",
            "SYSGEN_DSHOW_MSG711",
            "SYSGEN_DSHOW_MSGSM610",
            "SYSGEN_DSHOW_MSRLE",
            "SYSGEN_DSHOW_OVMIXER",
            "SYSGEN_DSHOW_VIDREND",
            "SYSGEN_DSHOW_WAV",
            "SYSGEN_DSHOW_WAVEOUT",
            "SYSGEN_DSHOW_WMA",
            "SYSGEN_DSHOW_WMA_VOICE",
            "SYSGEN_DSHOW_WMP",
            "SYSGEN_DSHOW_WMT_ASXV1",
            "SYSGEN_DSHOW_WMT_ASXV2",
            "SYSGEN_DSHOW_WMT_ASXV3",
            "SYSGEN_DSHOW_WMT_DRMOCX",
            "SYSGEN_DSHOW_WMT_HTTP",
            "SYSGEN_DSHOW_WMT_LOCAL",
            "SYSGEN_DSHOW_WMT_MMS",
            "SYSGEN_DSHOW_WMT_MULTI",
            "SYSGEN_DSHOW_WMT_NSC",
            "SYSGEN_DSHOW_WMT_PDDRM",
            "SYSGEN_DSHOW_WMV",
            "SYSGEN_EAP",
            "SYSGEN_EDB",
            "SYSGEN_ENROLL",
            "SYSGEN_ETH_80211",
            "SYSGEN_ETH_USB_HOST",
            "SYSGEN_ETHERNET",
            "SYSGEN_FATFS",
            "SYSGEN_FIBER",
            "SYSGEN_FIREWALL",
            "SYSGEN_FMTMSG",
            "SYSGEN_FMTRES",
            "SYSGEN_FONTS_ARIAL_1_30",
            "SYSGEN_FONTS_ARIALBD",
            "SYSGEN_FONTS_ARIALBI",
            "SYSGEN_FONTS_ARIALI",
            "SYSGEN_FONTS_ARIALK",
            "SYSGEN_FONTS_COMIC",
            "SYSGEN_FONTS_COMICBD",
            "SYSGEN_FONTS_COUR_1_30",
            "SYSGEN_FONTS_COURBD",
            "SYSGEN_FONTS_COURBI",
            "SYSGEN_FONTS_COURI",
            "SYSGEN_FONTS_GAUTAMI",
            "SYSGEN_FONTS_GEORGIA",
            "SYSGEN_FONTS_GEORGIAB",
            "SYSGEN_FONTS_GEORGIAI",
            "SYSGEN_FONTS_GEORGIAZ",
            "SYSGEN_FONTS_GL_CE",
            "SYSGEN_FONTS_GULIM_1_30",
            "SYSGEN_FONTS_GULIM_1_40",
            "SYSGEN_FONTS_GULIM_1_50",
            "SYSGEN_FONTS_GULIM_1_60",
            "SYSGEN_FONTS_IMPACT",
            "SYSGEN_FONTS_KINO",
            "SYSGEN_FONTS_LATHA",
            "SYSGEN_FONTS_MANGAL",
            "SYSGEN_FONTS_MINGLIU",
            "SYSGEN_FONTS_MINGLIU_2_70",
            "SYSGEN_FONTS_MINGLIU_2_80",
            "SYSGEN_FONTS_MINGLIU_2_90",
            "SYSGEN_FONTS_MSGOTHIC",
            "SYSGEN_FONTS_MSGOTHIC_1_50",
            "SYSGEN_FONTS_MSGOTHIC_1_60",
            "SYSGEN_FONTS_MSGOTHIC_1_70",
            "SYSGEN_FONTS_MSGOTHIC_1_80",
            "SYSGEN_FONTS_MSGOTHIC_1_90",
            "SYSGEN_FONTS_MSGOTHIC30",
            "SYSGEN_FONTS_MSGOTHIC30_1_1",
            "SYSGEN_FONTS_MSLOGO",
            "SYSGEN_FONTS_MSMINCHO",
            "SYSGEN_FONTS_MSMING",
            "SYSGEN_FONTS_RAAVI",
            "SYSGEN_FONTS_SHRUTI",
            "SYSGEN_FONTS_SIMSUN",
            "SYSGEN_FONTS_SIMSUN_2_20",
            "SYSGEN_FONTS_SIMSUN_2_50",
            "SYSGEN_FONTS_SIMSUN_2_60",
            "SYSGEN_FONTS_SIMSUN_2_70",
            "SYSGEN_FONTS_SIMSUN_2_80",
            "SYSGEN_FONTS_SIMSUN_2_90",
            "SYSGEN_FONTS_SUNFON",
            "SYSGEN_FONTS_SYMBOL",
            "SYSGEN_FONTS_TAHOMA_1_07",
            "SYSGEN_FONTS_TAHOMABD",
            "SYSGEN_FONTS_TIMES_1_30",
            "SYSGEN_FONTS_TIMESBD",
            "SYSGEN_FONTS_TIMESBI",
            "SYSGEN_FONTS_TIMESI",
            "SYSGEN_FONTS_TREBUC",
            "SYSGEN_FONTS_TREBUCBD",
            "SYSGEN_FONTS_TREBUCBI",
            "SYSGEN_FONTS_TREBUCIT",
            "SYSGEN_FONTS_TUNGA",
            "SYSGEN_FONTS_VERDANA",
            "SYSGEN_FONTS_VERDANAB",
            "SYSGEN_FONTS_VERDANAI",
            "SYSGEN_FONTS_VERDANAZ",
            "SYSGEN_FONTS_WEBDINGS",
            "SYSGEN_FONTS_WINGDING",
            "SYSGEN_FREECELL",
            "SYSGEN_FSADVERTISE",
            "SYSGEN_FSDBASE",
            "SYSGEN_FSPASSWORD",
            "SYSGEN_FSRAMROM",
            "SYSGEN_FSREGHIVE",
            "SYSGEN_FSREGRAM",
            "SYSGEN_FSREPLBIT",
            "SYSGEN_FSREPLCOUNT",
            "SYSGEN_FSROMONLY",
            "SYSGEN_FTPD",
            "SYSGEN_FTPUPDATE",
            "SYSGEN_FULL_CRT",
            "SYSGEN_GATEWAY",
            "SYSGEN_GATEWAY_LOGGING",
            "SYSGEN_GATEWAY_UI",
            "SYSGEN_GB18030",
            "SYSGEN_GDI_ALPHABLEND",
            "SYSGEN_GDI_FONTFIX",
            "SYSGEN_GDI_RASTERFONT",
            "SYSGEN_GRADFILL",
            "SYSGEN_HTTP_PROXY",
            "SYSGEN_HTTPD",
            "SYSGEN_HTTPD_WEBDAV",
            "SYSGEN_IABASE",
            "SYSGEN_IE",
            "SYSGEN_IE_ACTXPRXY",
            "SYSGEN_IE_DXTRANS",
            "SYSGEN_IE_IMGUTIL",
            "SYSGEN_IE_JSCRIPT",
            "SYSGEN_IE_MSXML_MIMEVIEWER",
            "SYSGEN_IE_P3P",
            "SYSGEN_IE_PNGFILT",
            "SYSGEN_IE_VBSCRIPT",
            "SYSGEN_IE_XPTHEME",
            "SYSGEN_IESAMPLE",
            "SYSGEN_IGD",
            "SYSGEN_IMAGING",
            "SYSGEN_IMAGING_BMP_DECODE",
            "SYSGEN_IMAGING_BMP_ENCODE",
            "SYSGEN_IMAGING_GIF_DECODE",
            "SYSGEN_IMAGING_GIF_ENCODE",
            "SYSGEN_IMAGING_ICO_DECODE",
            "SYSGEN_IMAGING_JPG_DECODE",
            "SYSGEN_IMAGING_JPG_ENCODE",
            "SYSGEN_IMAGING_PNG_DECODE",
            "SYSGEN_IMAGING_PNG_ENCODE",
            "SYSGEN_IMEJPN",
            "SYSGEN_IMEJPN_DB_COMPACT",
            "SYSGEN_IMEJPN_DB_STANDARD",
            "SYSGEN_IMEJPN_PROPERTY",
            "SYSGEN_IMEJPN_SYSTRAY",
            "SYSGEN_INETCPL",
            "SYSGEN_IPHLPAPI",
            "SYSGEN_IPSEC",
            "SYSGEN_IRDA",
            "SYSGEN_ISAPI_CONFIG",
            "SYSGEN_JSCRIPT_AUTHOR",
            "SYSGEN_JSCRIPT_ENCODE",
            "SYSGEN_KBD_ARABIC_101",
            "SYSGEN_KBD_GUJARATI",
            "SYSGEN_KBD_HEBREW",
            "SYSGEN_KBD_HINDI_TRADITIONA",
            "SYSGEN_KBD_KANNADA",
            "SYSGEN_KBD_MARATHI",
            "SYSGEN_KBD_PUNJABI",
            "SYSGEN_KBD_TAMIL",
            "SYSGEN_KBD_TELUGU",
            "SYSGEN_KBD_THAI_KEDMANEE",
            "SYSGEN_KEYBDTEST",
            "SYSGEN_L2TP",
            "SYSGEN_LAP_PSWD",
            "SYSGEN_LARGEKB",
            "SYSGEN_LASS",
            "SYSGEN_LDAP",
            "SYSGEN_LMEMDEBUG",
            "SYSGEN_LOCALAUDIO",
            "SYSGEN_LOCUSA",
            "SYSGEN_MBOXCHT",
            "SYSGEN_MBOXKOR",
            "SYSGEN_MENU_OVERLAP",
            "SYSGEN_MENU_TAP_UI",
            "SYSGEN_MESSENGER",
            "SYSGEN_MFC",
            "SYSGEN_MINGDI",
            "SYSGEN_MINGWES",
            "SYSGEN_MINICOM",
            "SYSGEN_MINICOM_GUIDS",
            "SYSGEN_MININPUT",
            "SYSGEN_MINNOTIFY",
            "SYSGEN_MINWMGR",
            "SYSGEN_MLANG",
            "SYSGEN_MLANGALL",
            "SYSGEN_MLANGREG",
            "SYSGEN_MODEM",
            "SYSGEN_MSGQUEUE",
            "SYSGEN_MSHTML",
            "SYSGEN_MSHTML_HTMLAPP",
            "SYSGEN_MSIM",
            "SYSGEN_MSIMK",
            "SYSGEN_MSMQ",
            "SYSGEN_MSMQ_AX",
            "SYSGEN_MSMQ_SRMP",
            "SYSGEN_MSPART",
            "SYSGEN_MSPY3_DB_1",
            "SYSGEN_MSPY3_DB_3",
            "SYSGEN_MSPY3_DB_7",
            "SYSGEN_MSPY3_SC",
            "SYSGEN_MSXML_DATA_ISLANDS",
            "SYSGEN_MSXML_DOM",
            "SYSGEN_MSXML_ERROR_STRINGS",
            "SYSGEN_MSXML_HTTP",
            "SYSGEN_MSXML_MINI",
            "SYSGEN_MSXML_SAX",
            "SYSGEN_MSXML_XQL",
            "SYSGEN_MSXML_XSLT",
            "SYSGEN_MULTIMON",
            "SYSGEN_NDIS",
            "SYSGEN_NDISUIO",
            "SYSGEN_NETAPI32",
            "SYSGEN_NETLOG",
            "SYSGEN_NETUTILS",
            "SYSGEN_NKCOMPR",
            "SYSGEN_NKMAPFILE",
            "SYSGEN_NLED",
            "SYSGEN_NOTIFY",
            "SYSGEN_NWIFI_AP",
            "SYSGEN_NWIFI_STA",
            "SYSGEN_OBEX_CLIENT",
            "SYSGEN_OBEX_FILEBROWSER",
            "SYSGEN_OBEX_INBOX",
            "SYSGEN_OBEX_SERVER",
            "SYSGEN_OLE",
            "SYSGEN_OLE_GUIDS",
            "SYSGEN_OWAEXCHANGECLIENT",
            "SYSGEN_P2P_IDMGR",
            "SYSGEN_P2P_PNRP",
            "SYSGEN_PARALLEL",
            "SYSGEN_PARENTAL_CONTROL",
            "SYSGEN_PEGTERM",
            "SYSGEN_PHONIM",
            "SYSGEN_PIE",
            "SYSGEN_PIME_NAME_PLACE_DATA",
            "SYSGEN_PIME_SUPPLEMENTAL_DA",
            "SYSGEN_PM",
            "SYSGEN_PMAIL",
            "SYSGEN_PMSTUBS",
            "SYSGEN_POOM",
            "SYSGEN_PPC",
            "SYSGEN_PPP",
            "SYSGEN_PPP_SERVER",
            "SYSGEN_PPPOE",
            "SYSGEN_PPTP",
            "SYSGEN_PWORD",
            "SYSGEN_QVGAP",
            "SYSGEN_RDP",
            "SYSGEN_RDP_AUDIO",
            "SYSGEN_RDP_CLIPBOARD",
            "SYSGEN_RDP_DRIVE",
            "SYSGEN_RDP_FILTERFSD",
            "SYSGEN_RDP_PORT",
            "SYSGEN_RDP_PRINTER",
            "SYSGEN_RDP_SMARTCARD",
            "SYSGEN_RDP_UI",
            "SYSGEN_REDIR",
            "SYSGEN_REMOTECONFIG_FRAMEWO",
            "SYSGEN_SAPI",
            "SYSGEN_SECURE_DDNS",
            "SYSGEN_SERDEV",
            "SYSGEN_SERVICES",
            "SYSGEN_SHDOCVW",
            "SYSGEN_SHELL",
            "SYSGEN_SMB_FILE",
            "SYSGEN_SMB_PRINT",
            "SYSGEN_SMB_UI",
            "SYSGEN_SNMP",
            "SYSGEN_SOAPTK_CLIENT",
            "SYSGEN_SOAPTK_SERVER",
            "SYSGEN_SOFTKB",
            "SYSGEN_SOLITARE",
            "SYSGEN_SPEECH",
            "SYSGEN_SPIM",
            "SYSGEN_SPIM_MSPY",
            "SYSGEN_SPIM_MSPY_LARGE",
            "SYSGEN_SQL2000_DP",
            "SYSGEN_SQLCE20",
            "SYSGEN_SQLCE20_DP",
            "SYSGEN_SRV_DEMO_USBFLASH",
            "SYSGEN_STANDARDSHELL",
            "SYSGEN_STDIO",
            "SYSGEN_STDIOA",
            "SYSGEN_STOREMGR",
            "SYSGEN_STOREMGR_CPL",
            "SYSGEN_STREAMAUDIO",
            "SYSGEN_STREAMAV",
            "SYSGEN_STRSAFE",
            "SYSGEN_SYSISAPI",
            "SYSGEN_TAPI",
            "SYSGEN_TCHTEST",
            "SYSGEN_TCPIP",
            "SYSGEN_TCPIP6",
            "SYSGEN_TELNETD",
            "SYSGEN_TFAT",
            "SYSGEN_TIMESVC_API",
            "SYSGEN_TIMESVC_DST",
            "SYSGEN_TIMESVC_SNTP",
            "SYSGEN_TKTEST",
            "SYSGEN_TOOLHELP",
            "SYSGEN_TOUCH",
            "SYSGEN_TVLENS",
            "SYSGEN_TVLENS_ALL",
            "SYSGEN_TVLENS_DTA",
            "SYSGEN_TVLENS_FWL",
            "SYSGEN_TVLENS_LARGEFONT",
            "SYSGEN_TVLENS_NOVSCRL",
            "SYSGEN_UDFS",
            "SYSGEN_UNIMODEM",
            "SYSGEN_UNISCRIBE",
            "SYSGEN_UPNP_AV_CTRL",
            "SYSGEN_UPNP_AV_DEVICE",
            "SYSGEN_UPNP_AV_RENDERER",
            "SYSGEN_UPNP_CTRL",
            "SYSGEN_UPNP_DEVICE",
            "SYSGEN_UPNP_DEVICE_MINI",
            "SYSGEN_UPNP_TOOLS",
            "SYSGEN_URLMON",
            "SYSGEN_USB",
            "SYSGEN_USB_HID",
            "SYSGEN_USB_HID_CLIENTS",
            "SYSGEN_USB_HID_KEYBOARD",
            "SYSGEN_USB_HID_MOUSE",
            "SYSGEN_USB_PRINTER",
            "SYSGEN_USB_STORAGE",
            "SYSGEN_USDK",
            "SYSGEN_VBSCRIPT_AUTHOR",
            "SYSGEN_VBSCRIPT_ENCODE",
            "SYSGEN_VBSCRIPT_MSGBOX",
            "SYSGEN_VIEWER_ACROBAT",
            "SYSGEN_VIEWER_DOC",
            "SYSGEN_VIEWER_IMAGE",
            "SYSGEN_VIEWER_PPT",
            "SYSGEN_VIEWER_XLS",
            "SYSGEN_VOIP",
            "SYSGEN_VOIP_SIREN",
            "SYSGEN_VOIPPHONE_CONFIGURAT",
            "SYSGEN_VOIPPHONE_DBSTORE",
            "SYSGEN_VOIPPHONE_LAP",
            "SYSGEN_VOIPPHONE_MGR",
            "SYSGEN_VOIPPHONE_PHONEIME",
            "SYSGEN_VOIPPHONE_REFMEDIA",
            "SYSGEN_VOIPPHONE_UI",
            "SYSGEN_VS_SD_AUTH",
            "SYSGEN_WATSON_CLIENT",
            "SYSGEN_WATSON_CLIENT_UI",
            "SYSGEN_WATSON_CTLPNL",
            "SYSGEN_WATSON_DMPGEN",
            "SYSGEN_WATSON_XFER",
            "SYSGEN_WBTSHELL",
            "SYSGEN_WCELOAD",
            "SYSGEN_WEBVIEW",
            "SYSGEN_WININET",
            "SYSGEN_WININET_TWEENER",
            "SYSGEN_WINSOCK",
            "SYSGEN_XPSKIN"});
            this.checkedListBox1.Location = new System.Drawing.Point(8, 8);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(304, 169);
            this.checkedListBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(336, 8);
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(336, 40);
            this.button2.Name = "button2";
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SelectSYSGEN
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 190);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkedListBox1);
            this.Name = "SelectSYSGEN";
            this.Text = "Select SYSGEN(s)";
            this.ResumeLayout(false);

		}
		#endregion


        private void button1_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // CheckedItems follows the list's display order, so ticking the third entry and then
            // the first still yields the first entry before the third.
            for(int i = 0; i < checkedListBox1.CheckedItems.Count;i++)
            {
                SysgenArray.Add(checkedListBox1.CheckedItems[i].ToString());
            }
            Close();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

	}
}
