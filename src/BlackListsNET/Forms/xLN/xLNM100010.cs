/*
 * Main window with an origin drop-down (Proveedores or Clientes) and an RFC box. Pressing
 * Consultar, or Enter through AcceptButton, opens an InvoicesPaymentsForm carrying both values
 * without blocking this window. Errors from creating or showing that form go to a message box.
 */
using BlackListsNET.Forms;
using System;
using System.Windows.Forms;

namespace LORVAVEX.Forms.xLN
{
    /// <summary>
    /// Ventana principal: Origen y RFC abren la pantalla de facturas y pagos
    /// </summary>
    public class xLNM100010 : Form
    {
        private readonly ComboBox OrigenComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 70, Top = 12, Width = 150 };
        /// <summary>
        /// Upper casing converts entered letters, so the RFC reaches the next form in capitals.
        /// </summary>
        private readonly TextBox RFCTextBox = new TextBox { Left = 70, Top = 42, Width = 150, CharacterCasing = CharacterCasing.Upper };
        private readonly Button ConsultarButton = new Button { Text = "Consultar", Left = 230, Top = 40, AutoSize = true };

        public xLNM100010()
        {
            Text = BlackListsNET.Properties.Resources.ProgramName;
            ClientSize = new System.Drawing.Size(330, 80);
            OrigenComboBox.Items.AddRange(new object[] { "Proveedores", "Clientes" });
            // Index 0 makes Proveedores the default; with DropDownList, Origen always holds one of
            // the two items.
            OrigenComboBox.SelectedIndex = 0;
            Controls.AddRange(new Control[] { new Label { Text = "Origen", Left = 12, Top = 15, Width = 55 }, OrigenComboBox,
                new Label { Text = "RFC", Left = 12, Top = 45, Width = 55 }, RFCTextBox, ConsultarButton });
            AcceptButton = ConsultarButton;
            ConsultarButton.Click += ConsultarButton_Click;
        }

        private void ConsultarButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click opens one more independent window; the RFC is trimmed, and the origin
                // goes as its displayed text.
                new InvoicesPaymentsForm { Origen = OrigenComboBox.Text, RFC = RFCTextBox.Text.Trim() }.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ConsultarButton_Click: {0}", ex.Message));
            }
        }
    }
}
