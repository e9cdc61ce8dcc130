namespace SSTStatus.UserControls
{
    partial class ucRequests
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucRequests));
            this.gridRequests = new DevExpress.XtraGrid.GridControl();
            this.vwRequests = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPatient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReferrer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRequestTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barMan = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.iPrint = new DevExpress.XtraBars.BarButtonItem();
            this.iRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.iExcel = new DevExpress.XtraBars.BarButtonItem();
            this.iPDF = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barMan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridRequests
            // 
            this.gridRequests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRequests.Location = new System.Drawing.Point(0, 31);
            this.gridRequests.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridRequests.MainView = this.vwRequests;
            this.gridRequests.Name = "gridRequests";
            this.gridRequests.Size = new System.Drawing.Size(1103, 538);
            this.gridRequests.TabIndex = 0;
            this.gridRequests.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwRequests});
            // 
            // vwRequests
            // 
            this.vwRequests.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold);
            this.vwRequests.Appearance.HeaderPanel.Options.UseFont = true;
            this.vwRequests.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.vwRequests.Appearance.Row.Options.UseFont = true;
            this.vwRequests.Appearance.Row.Options.UseTextOptions = true;
            this.vwRequests.Appearance.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.vwRequests.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnReferrer,
            this.gridColumnDate,
            this.gridColumnPatient,
            this.gridColumnDescription,
            this.gridColumnRequestTime});
            this.vwRequests.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.vwRequests.GridControl = this.gridRequests;
            this.vwRequests.Name = "vwRequests";
            this.vwRequests.OptionsBehavior.Editable = false;
            this.vwRequests.OptionsBehavior.ReadOnly = true;
            this.vwRequests.OptionsCustomization.AllowRowSizing = true;
            this.vwRequests.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.vwRequests.OptionsView.RowAutoHeight = true;
            this.vwRequests.OptionsView.ShowGroupPanel = false;
            this.vwRequests.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnReferrer, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnDate, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnPatient, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumnDate
            // 
            this.gridColumnDate.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnDate.Caption = "Date";
            this.gridColumnDate.DisplayFormat.FormatString = "d";
            this.gridColumnDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnDate.FieldName = "TerminDatum";
            this.gridColumnDate.Name = "gridColumnDate";
            this.gridColumnDate.Visible = true;
            this.gridColumnDate.VisibleIndex = 1;
            this.gridColumnDate.Width = 91;
            // 
            // gridColumnPatient
            // 
            this.gridColumnPatient.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnPatient.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnPatient.Caption = "Patient Name";
            this.gridColumnPatient.FieldName = "PatientFullName";
            this.gridColumnPatient.Name = "gridColumnPatient";
            this.gridColumnPatient.Visible = true;
            this.gridColumnPatient.VisibleIndex = 2;
            this.gridColumnPatient.Width = 210;
            // 
            // gridColumnDescription
            // 
            this.gridColumnDescription.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnDescription.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnDescription.Caption = "Examination Description";
            this.gridColumnDescription.FieldName = "Procedure";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.Visible = true;
            this.gridColumnDescription.VisibleIndex = 3;
            this.gridColumnDescription.Width = 395;
            // 
            // gridColumnReferrer
            // 
            this.gridColumnReferrer.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnReferrer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnReferrer.Caption = "Referrer";
            this.gridColumnReferrer.FieldName = "Referrer";
            this.gridColumnReferrer.Name = "gridColumnReferrer";
            this.gridColumnReferrer.Visible = true;
            this.gridColumnReferrer.VisibleIndex = 0;
            this.gridColumnReferrer.Width = 279;
            // 
            // gridColumnRequestTime
            // 
            this.gridColumnRequestTime.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnRequestTime.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnRequestTime.Caption = "Request Time";
            this.gridColumnRequestTime.DisplayFormat.FormatString = "g";
            this.gridColumnRequestTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnRequestTime.FieldName = "RequestTime";
            this.gridColumnRequestTime.Name = "gridColumnRequestTime";
            this.gridColumnRequestTime.Visible = true;
            this.gridColumnRequestTime.VisibleIndex = 4;
            this.gridColumnRequestTime.Width = 119;
            // 
            // barMan
            // 
            this.barMan.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barMan.DockControls.Add(this.barDockControlTop);
            this.barMan.DockControls.Add(this.barDockControlBottom);
            this.barMan.DockControls.Add(this.barDockControlLeft);
            this.barMan.DockControls.Add(this.barDockControlRight);
            this.barMan.Form = this;
            this.barMan.Images = this.imageCollection1;
            this.barMan.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.iPrint,
            this.iRefresh,
            this.iExcel,
            this.iPDF});
            this.barMan.MaxItemId = 6;
            // 
            // bar1
            // 
            this.bar1.BarName = "Actions";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.FloatLocation = new System.Drawing.Point(43, 128);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.iPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.iRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.iExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.iPDF)});
            this.bar1.OptionsBar.AllowRename = true;
            this.bar1.Text = "Actions";
            // 
            // iPrint
            // 
            this.iPrint.Caption = "Print";
            this.iPrint.Id = 2;
            this.iPrint.ImageIndex = 0;
            this.iPrint.Name = "iPrint";
            this.iPrint.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.iPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iPrint_ItemClick);
            // 
            // iRefresh
            // 
            this.iRefresh.Caption = "Refresh";
            this.iRefresh.Id = 3;
            this.iRefresh.ImageIndex = 1;
            this.iRefresh.Name = "iRefresh";
            this.iRefresh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.iRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iRefresh_ItemClick);
            // 
            // iExcel
            // 
            this.iExcel.Caption = "Export to Excel";
            this.iExcel.Id = 4;
            this.iExcel.ImageIndex = 2;
            this.iExcel.Name = "iExcel";
            this.iExcel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.iExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iExcel_ItemClick);
            // 
            // iPDF
            // 
            this.iPDF.Caption = "Export to PDF";
            this.iPDF.Id = 5;
            this.iPDF.ImageIndex = 3;
            this.iPDF.Name = "iPDF";
            this.iPDF.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.iPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iPDF_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1103, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 569);
            this.barDockControlBottom.Size = new System.Drawing.Size(1103, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 538);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1103, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 538);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "printer3.png");
            this.imageCollection1.Images.SetKeyName(1, "refresh.png");
            this.imageCollection1.Images.SetKeyName(2, "Office-Excel-icon.png");
            this.imageCollection1.Images.SetKeyName(3, "pdf-icon.png");
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Print";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.ImageIndex = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Refresh";
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.ImageIndex = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // ucRequests
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridRequests);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ucRequests";
            this.Size = new System.Drawing.Size(1103, 569);
            ((System.ComponentModel.ISupportInitialize)(this.gridRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barMan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridRequests;
        private DevExpress.XtraGrid.Views.Grid.GridView vwRequests;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPatient;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnReferrer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRequestTime;
        private DevExpress.XtraBars.BarManager barMan;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem iPrint;
        private DevExpress.XtraBars.BarButtonItem iRefresh;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem iExcel;
        private DevExpress.XtraBars.BarButtonItem iPDF;
    }
}
