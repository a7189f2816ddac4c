namespace Norrivex
{
    partial class DataUser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataUser));
            this.email = new System.Windows.Forms.TextBox();
            this.business = new System.Windows.Forms.Label();
            this.province = new System.Windows.Forms.Label();
            this.region = new System.Windows.Forms.Label();
            this.text_phone = new System.Windows.Forms.TextBox();
            this.telephone = new System.Windows.Forms.Label();
            this.text_surname = new System.Windows.Forms.TextBox();
            this.text_name = new System.Windows.Forms.TextBox();
            this.mail = new System.Windows.Forms.Label();
            this.surname = new System.Windows.Forms.Label();
            this.name = new System.Windows.Forms.Label();
            this.textRegion = new System.Windows.Forms.TextBox();
            this.textProvince = new System.Windows.Forms.TextBox();
            this.textBusiness = new System.Windows.Forms.TextBox();
            this.textCountry = new System.Windows.Forms.TextBox();
            this.country = new System.Windows.Forms.Label();
            this.textID = new System.Windows.Forms.TextBox();
            this.id = new System.Windows.Forms.Label();
            this.close = new System.Windows.Forms.Button();
            this.areOffline = new System.Windows.Forms.Label();
            this.txtType = new System.Windows.Forms.TextBox();
            this.typelbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // email
            // 
            resources.ApplyResources(this.email, "email");
            this.email.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.email.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.email.Name = "email";
            this.email.ReadOnly = true;
            // 
            // business
            // 
            resources.ApplyResources(this.business, "business");
            this.business.Name = "business";
            // 
            // province
            // 
            resources.ApplyResources(this.province, "province");
            this.province.Name = "province";
            // 
            // region
            // 
            resources.ApplyResources(this.region, "region");
            this.region.Name = "region";
            // 
            // text_phone
            // 
            resources.ApplyResources(this.text_phone, "text_phone");
            this.text_phone.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.text_phone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.text_phone.Name = "text_phone";
            this.text_phone.ReadOnly = true;
            // 
            // telephone
            // 
            resources.ApplyResources(this.telephone, "telephone");
            this.telephone.Name = "telephone";
            // 
            // text_surname
            // 
            resources.ApplyResources(this.text_surname, "text_surname");
            this.text_surname.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.text_surname.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.text_surname.Name = "text_surname";
            this.text_surname.ReadOnly = true;
            // 
            // text_name
            // 
            resources.ApplyResources(this.text_name, "text_name");
            this.text_name.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.text_name.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.text_name.Name = "text_name";
            this.text_name.ReadOnly = true;
            // 
            // mail
            // 
            resources.ApplyResources(this.mail, "mail");
            this.mail.Name = "mail";
            // 
            // surname
            // 
            resources.ApplyResources(this.surname, "surname");
            this.surname.Name = "surname";
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            // 
            // textRegion
            // 
            resources.ApplyResources(this.textRegion, "textRegion");
            this.textRegion.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.textRegion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textRegion.Name = "textRegion";
            this.textRegion.ReadOnly = true;
            // 
            // textProvince
            // 
            resources.ApplyResources(this.textProvince, "textProvince");
            this.textProvince.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.textProvince.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textProvince.Name = "textProvince";
            this.textProvince.ReadOnly = true;
            // 
            // textBusiness
            // 
            resources.ApplyResources(this.textBusiness, "textBusiness");
            this.textBusiness.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.textBusiness.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBusiness.Name = "textBusiness";
            this.textBusiness.ReadOnly = true;
            // 
            // textCountry
            // 
            resources.ApplyResources(this.textCountry, "textCountry");
            this.textCountry.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.textCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textCountry.Name = "textCountry";
            this.textCountry.ReadOnly = true;
            // 
            // country
            // 
            resources.ApplyResources(this.country, "country");
            this.country.Name = "country";
            // 
            // textID
            // 
            resources.ApplyResources(this.textID, "textID");
            this.textID.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.textID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textID.Name = "textID";
            this.textID.ReadOnly = true;
            // 
            // id
            // 
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            // 
            // close
            // 
            resources.ApplyResources(this.close, "close");
            this.close.Name = "close";
            this.close.UseVisualStyleBackColor = true;
            this.close.Click += new System.EventHandler(this.close_Click);
            // 
            // areOffline
            // 
            resources.ApplyResources(this.areOffline, "areOffline");
            this.areOffline.ForeColor = System.Drawing.Color.Red;
            this.areOffline.Name = "areOffline";
            // 
            // txtType
            // 
            resources.ApplyResources(this.txtType, "txtType");
            this.txtType.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.txtType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            // 
            // typelbl
            // 
            resources.ApplyResources(this.typelbl, "typelbl");
            this.typelbl.Name = "typelbl";
            // 
            // DataUser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.Controls.Add(this.txtType);
            this.Controls.Add(this.typelbl);
            this.Controls.Add(this.areOffline);
            this.Controls.Add(this.close);
            this.Controls.Add(this.textID);
            this.Controls.Add(this.id);
            this.Controls.Add(this.textCountry);
            this.Controls.Add(this.country);
            this.Controls.Add(this.textBusiness);
            this.Controls.Add(this.textProvince);
            this.Controls.Add(this.textRegion);
            this.Controls.Add(this.email);
            this.Controls.Add(this.business);
            this.Controls.Add(this.province);
            this.Controls.Add(this.region);
            this.Controls.Add(this.text_phone);
            this.Controls.Add(this.telephone);
            this.Controls.Add(this.text_surname);
            this.Controls.Add(this.text_name);
            this.Controls.Add(this.mail);
            this.Controls.Add(this.surname);
            this.Controls.Add(this.name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DataUser";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox email;
        private System.Windows.Forms.Label business;
        private System.Windows.Forms.Label province;
        private System.Windows.Forms.Label region;
        private System.Windows.Forms.TextBox text_phone;
        private System.Windows.Forms.Label telephone;
        private System.Windows.Forms.TextBox text_surname;
        private System.Windows.Forms.TextBox text_name;
        private System.Windows.Forms.Label mail;
        private System.Windows.Forms.Label surname;
        private System.Windows.Forms.Label name;
        private System.Windows.Forms.TextBox textRegion;
        private System.Windows.Forms.TextBox textProvince;
        private System.Windows.Forms.TextBox textBusiness;
        private System.Windows.Forms.TextBox textCountry;
        private System.Windows.Forms.Label country;
        private System.Windows.Forms.TextBox textID;
        private System.Windows.Forms.Label id;
        private System.Windows.Forms.Button close;
        private System.Windows.Forms.Label areOffline;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.Label typelbl;
    }
}
