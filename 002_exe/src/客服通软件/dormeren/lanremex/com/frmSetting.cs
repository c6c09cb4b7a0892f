/*
 * Edits the dialling and recording-retention settings of a ClientConfig object supplied by the
 * caller. The constructor copies the values into the controls. OK trims the texts, writes them
 * back onto that same object, passes each one to ClientConfig.SetAppSettingsValue under its key,
 * and closes with DialogResult.OK. Cancel leaves the object untouched.
 */
using System;
using System.Windows.Forms;
using 客户端类库.dormeren.lanremex.com;

namespace 客服通软件.dormeren.lanremex.com
{
    //电话设置
    public partial class frmSetting : Form
    {
        private ClientConfig config;

        public frmSetting(ClientConfig config)
        {
            InitializeComponent();
            this.config = config;
            txtDiallingCode.Text = config.DiallingCode;
            txtDiallingIP.Text = config.DiallingIP;
            txtDiallingPrefix.Text = config.DiallingPrefix;
            // Clamps the stored day count into the control's range, 0 to 3650, because assigning a
            // Value outside the range throws; a stored 5000 is shown as 3650, and -2 as 0.
            numRecordingSaveDays.Value = Math.Max(numRecordingSaveDays.Minimum, Math.Min(numRecordingSaveDays.Maximum, config.RecordingSaveDays));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            config.DiallingCode = txtDiallingCode.Text.Trim();
            config.DiallingIP = txtDiallingIP.Text.Trim();
            config.DiallingPrefix = txtDiallingPrefix.Text.Trim();
            config.RecordingSaveDays = (int)numRecordingSaveDays.Value;
            ClientConfig.SetAppSettingsValue("DiallingCode", config.DiallingCode);
            ClientConfig.SetAppSettingsValue("DiallingIP", config.DiallingIP);
            ClientConfig.SetAppSettingsValue("DiallingPrefix", config.DiallingPrefix);
            ClientConfig.SetAppSettingsValue("RecordingSaveDays", config.RecordingSaveDays.ToString());
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
