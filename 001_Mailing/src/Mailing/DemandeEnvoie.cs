/*
 * Confirmation dialog for one SMS mailing job. The constructor shows the job's planned cost in
 * premium SMS points and its recipient count, and the three buttons leave the job as it is, plan
 * its sending or cancel it. Planning and cancelling both need the same right and accept only a job
 * whose status is 0 or Planned. Each runs its SendSMS call inside a Traitment progress task, using
 * a ContexteFrontEnd built from that task, and the form closes when the task completes. Planning
 * also needs the user to retype the exact point cost, and the credit from the AchatDeSMS control
 * must cover it.
 */
using AvControl;
using AvForm;
using DesignProgress;
using LienSGBDM;
using System;
using System.Windows.Forms;
using TemplateObjet;
using Vega.PolarisMailing;
using VegaControl;
using VegaControl.Templates;
using piu_Systeme.Utilitaire;
using LoadResources;
using RepGestionBase;
using static LienSGBDM.SGBDM;
using IOLicence;

namespace Mailing
{
	public class DemandeEnvoie : VForm
	{
		/// <summary>
		/// Job shown by the dialog. Only the second constructor sets it, yet both action handlers
		/// read it, so the parameterless constructor alone leaves it null.
		/// </summary>
		private piu_Systeme.Utilitaire.SendSMS.Travail _Travail;

		private SendSMS _SendSMS;

		private global::System.ComponentModel.IContainer components;

		private AchatDeSMS achatDeSMS1;

		private VLabel vLabel1;

		private VButtonTemplate vButtonTemplate1;

		private VButtonTemplate vButtonTemplate2;

		private VButtonTemplate vButtonTemplate3;

		private VSeparator vSeparator1;

		private VSeparator vSeparator2;

		private VTextBox vTextBox1;

		private VLabel vLabel2;

		public DemandeEnvoie()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains to this() first so that the designer controls exist before vLabel1 is filled.
		/// </summary>
		public DemandeEnvoie(piu_Systeme.Utilitaire.SendSMS.Travail Travail, SendSMS SendSMS)
			: this()
		{
			_Travail = Travail;
			// A negative Nb_Membre prints X in place of a count, so -1 gives "pour X client(s)".
			vLabel1.Text = LoadPack.StringFormat("Ce mailing SMS vous coûtera {0} point(s) SMS prémium(s) pour {1} client(s)\nValider pour confirmer l'envoi\nFermer pour mettre le travail en attente\nAnnuler pour annuler définitivement le travail", Travail.credit_sms_prevu, (Travail.Nb_Membre < 0) ? "X" : Travail.Nb_Membre.ToString());
			_SendSMS = SendSMS;
		}

		private void vButtonTemplate3_Click(object sender, EventArgs e)
		{
			// Cancelling checks the same right that planning checks.
			if (!SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[1] { CSTRights.CST_R_REPUBLIERDOCUMENTSMULTIPLE }))
			{
				global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Vous n'avez pas le droit d'annuler un publipostage"), LoadPack.Translate("Droits"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (_Travail.statut != 0 && _Travail.statut != CampaignStates.Planned)
			{
				// Reached when the status is neither 0 nor Planned.
				global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Impossible d'annuler l'opération en cours"), LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Voulez-vous réellement annuler ce travail?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// Reached only after the right, the status and a Yes answer have all passed. No is
				// the default button, so pressing Enter does not cancel the job.
				Traitment traitment = new Traitment();
				traitment.TraitmentProc += (DesignProgress.Traitment.TraitmentEventHandler)delegate(Traitment Source, ProgressStats Stats)
				{
					// The context is built from the running task, so the cancel call works through
					// that Traitment.
					ContexteFrontEnd contexteMetier = new ContexteFrontEnd(Source);
					_SendSMS.SetAnnulerEnvoi(contexteMetier, _Travail.id_travail);
				};
				traitment.TraitmentComplete += Trait_ProcAnnulerSMS_TraitmentComplete;
				traitment.BeginExecute(FindForm());
			}
		}

		private void vButtonTemplate2_Click(object sender, EventArgs e)
		{
			// Same right as cancelling, with a message about posting.
			if (!SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[1] { CSTRights.CST_R_REPUBLIERDOCUMENTSMULTIPLE }))
			{
				global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Vous n'avez pas le droit de poster des SMS/MessageMobile."), LoadPack.Translate("Droits"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (decimal.TryParse(vTextBox1.Text, out var result))
			{
				// The typed text must parse and equal credit_sms_prevu exactly. With a planned
				// cost of 12, typing 12 passes, typing 11 stops here, and text that does not parse
				// gets the same message in the final else.
				if (_Travail.credit_sms_prevu != result)
				{
					global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Le nombre de points SMS prémiums saisi ne correspond pas à l'envoi"), LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (_Travail.statut != 0 && _Travail.statut != CampaignStates.Planned)
				{
					global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Opération impossible : Envoi déjà effectué"), LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (_Travail.credit_sms_prevu > (decimal)achatDeSMS1.Credit)
				{
					// Reached when the planned cost exceeds the purchased credit, for example 12
					// planned against a Credit of 10.
					global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Envoi impossible.\nVous n'avez pas assez de crédit."), LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					// The checks have passed in order: typed cost, then status, then credit.
					Traitment traitment = new Traitment();
					traitment.TraitmentProc += (DesignProgress.Traitment.TraitmentEventHandler)delegate(Traitment Source, ProgressStats Stats)
					{
						ContexteFrontEnd contexteMetier = new ContexteFrontEnd(Source);
						_SendSMS.SetPlanifierEnvoi(contexteMetier, _Travail.id_travail);
					};
					traitment.TraitmentComplete += Trait_ProcPlanifierSMS_TraitmentComplete;
					traitment.BeginExecute(FindForm(), Array.Empty<object>());
				}
			}
			else
			{
				global::System.Windows.Forms.MessageBox.Show(FindForm(), LoadPack.Translate("Le nombre de points SMS prémiums saisi ne correspond pas à l'envoi"), LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Closing leaves the job unchanged. This is also the form's CancelButton, so pressing
		/// Escape does the same.
		/// </summary>
		private void vButtonTemplate1_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.vLabel1 = new VegaControl.VLabel();
			this.vButtonTemplate1 = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplate2 = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplate3 = new VegaControl.Templates.VButtonTemplate();
			this.achatDeSMS1 = new Mailing.AchatDeSMS();
			this.vSeparator1 = new VegaControl.VSeparator();
			this.vSeparator2 = new VegaControl.VSeparator();
			this.vTextBox1 = new VegaControl.VTextBox();
			this.vLabel2 = new VegaControl.VLabel();
			base.SuspendLayout();
			this.vLabel1.Location = new System.Drawing.Point(12, 62);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(503, 89);
			this.vLabel1.TabIndex = 1;
			this.vLabel1.Text = "vLabel1";
			this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.vToolTip.SetToolTip(this.vLabel1, "");
			this.vButtonTemplate1.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Close;
			this.vButtonTemplate1.Location = new System.Drawing.Point(440, 212);
			this.vButtonTemplate1.Name = "vButtonTemplate1";
			this.vButtonTemplate1.TabIndex = 5;
			this.vToolTip.SetToolTip(this.vButtonTemplate1, "Ferme la fenêtre");
			this.vButtonTemplate1.UseVisualStyleBackColor = true;
			this.vButtonTemplate1.Click += new System.EventHandler(vButtonTemplate1_Click);
			this.vButtonTemplate2.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Validate;
			this.vButtonTemplate2.Location = new System.Drawing.Point(359, 212);
			this.vButtonTemplate2.Name = "vButtonTemplate2";
			this.vButtonTemplate2.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vButtonTemplate2, "Valide les modifications et ferme la fenêtre");
			this.vButtonTemplate2.UseVisualStyleBackColor = true;
			this.vButtonTemplate2.Click += new System.EventHandler(vButtonTemplate2_Click);
			this.vButtonTemplate3.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
			this.vButtonTemplate3.Location = new System.Drawing.Point(12, 212);
			this.vButtonTemplate3.Name = "vButtonTemplate3";
			this.vButtonTemplate3.TabIndex = 6;
			this.vToolTip.SetToolTip(this.vButtonTemplate3, "Annule la modification des données et revient aux valeurs précédentes");
			this.vButtonTemplate3.UseVisualStyleBackColor = true;
			this.vButtonTemplate3.Click += new System.EventHandler(vButtonTemplate3_Click);
			this.achatDeSMS1.Location = new System.Drawing.Point(12, 12);
			this.achatDeSMS1.Name = "achatDeSMS1";
			this.achatDeSMS1.Size = new System.Drawing.Size(503, 23);
			this.achatDeSMS1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.achatDeSMS1, "");
			this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator1.Location = new System.Drawing.Point(12, 41);
			this.vSeparator1.Name = "vSeparator1";
			this.vSeparator1.Size = new System.Drawing.Size(503, 18);
			this.vSeparator1.TabIndex = 7;
			this.vSeparator1.TabStop = false;
			this.vToolTip.SetToolTip(this.vSeparator1, "");
			this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator2.Location = new System.Drawing.Point(12, 154);
			this.vSeparator2.Name = "vSeparator2";
			this.vSeparator2.Size = new System.Drawing.Size(503, 18);
			this.vSeparator2.TabIndex = 8;
			this.vSeparator2.TabStop = false;
			this.vToolTip.SetToolTip(this.vSeparator2, "");
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new System.Drawing.Point(415, 178);
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.Size = new System.Drawing.Size(100, 20);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 3;
			this.vTextBox1.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBox1, "");
			this.vLabel2.AutoSize = true;
			this.vLabel2.Location = new System.Drawing.Point(12, 181);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(186, 13);
			this.vLabel2.TabIndex = 2;
			this.vLabel2.Text = "Saisir le coût en points SMS prémiums";
			this.vToolTip.SetToolTip(this.vLabel2, "");
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this.vButtonTemplate1;
			base.ClientSize = new System.Drawing.Size(527, 247);
			base.Controls.Add(this.vLabel2);
			base.Controls.Add(this.vTextBox1);
			base.Controls.Add(this.vSeparator2);
			base.Controls.Add(this.vSeparator1);
			base.Controls.Add(this.vButtonTemplate3);
			base.Controls.Add(this.vButtonTemplate2);
			base.Controls.Add(this.vButtonTemplate1);
			base.Controls.Add(this.vLabel1);
			base.Controls.Add(this.achatDeSMS1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "DemandeEnvoie";
			this.Text = "Confirmation d'envoi";
			this.vToolTip.SetToolTip(this, "");
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Closes whether or not Error is set and leaves ExceptionHandled unchanged.
		/// </summary>
		private void Trait_ProcAnnulerSMS_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			Close();
		}

		/// <summary>
		/// Closes the dialog after planning, with the same handling of Error as the cancel handler.
		/// </summary>
		private void Trait_ProcPlanifierSMS_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			Close();
		}
	}
}
