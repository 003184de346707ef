using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Management;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.Serialization.Formatters.Binary;


namespace CylaVan
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Top-docked node panels stack in reverse of their add order, so Navigator sits at y=2 and
        /// Params lowest at y=66.
        /// </summary>
        private void InitializeComponentPart4()
        {
            //
            // panelDeviceControlHPRLiteMemory
            // 
            this.panelDeviceControlHPRLiteMemory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRLiteMemory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRLiteMemory.TabIndex = 16;
            this.panelDeviceControlHPRLiteMemory.Tag = "";
            //
            // tabPageDeviceControlHPRLiteReports
            // 
            this.tabPageDeviceControlHPRLiteReports.Controls.Add(this.panelDeviceControlHPRLiteReports);
            this.tabPageDeviceControlHPRLiteReports.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRLiteReports.Name = "tabPageDeviceControlHPRLiteReports";
            this.tabPageDeviceControlHPRLiteReports.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRLiteReports.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRLiteReports.TabIndex = 3;
            this.tabPageDeviceControlHPRLiteReports.Text = "Reports";
            this.tabPageDeviceControlHPRLiteReports.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRLiteReports
            // 
            this.panelDeviceControlHPRLiteReports.AutoScroll = true;
            this.panelDeviceControlHPRLiteReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRLiteReports.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRLiteReports.Name = "panelDeviceControlHPRLiteReports";
            this.panelDeviceControlHPRLiteReports.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRLiteReports.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRLiteReports.TabIndex = 16;
            this.panelDeviceControlHPRLiteReports.Tag = "";
            //
            // tabPageDeviceControlGPRPlus
            // 
            this.tabPageDeviceControlGPRPlus.Controls.Add(this.tabControlDeviceControlGPRPlus);
            this.tabPageDeviceControlGPRPlus.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlGPRPlus.Name = "tabPageDeviceControlGPRPlus";
            this.tabPageDeviceControlGPRPlus.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlGPRPlus.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlGPRPlus.TabIndex = 14;
            this.tabPageDeviceControlGPRPlus.Text = "GPR Plus";
            this.tabPageDeviceControlGPRPlus.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlGPRPlus
            // 
            this.tabControlDeviceControlGPRPlus.Controls.Add(this.tabPageDeviceControlGPRPlusReader);
            this.tabControlDeviceControlGPRPlus.Controls.Add(this.tabPageDeviceControlGPRPlusComm);
            this.tabControlDeviceControlGPRPlus.Controls.Add(this.tabPageDeviceControlGPRPlusMemory);
            this.tabControlDeviceControlGPRPlus.Controls.Add(this.tabPageDeviceControlGPRPlusReports);
            this.tabControlDeviceControlGPRPlus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlGPRPlus.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlGPRPlus.Name = "tabControlDeviceControlGPRPlus";
            this.tabControlDeviceControlGPRPlus.SelectedIndex = 0;
            this.tabControlDeviceControlGPRPlus.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlGPRPlus.TabIndex = 4;
            // 
            // tabPageDeviceControlGPRPlusReader
            // 
            this.tabPageDeviceControlGPRPlusReader.Controls.Add(this.panelDeviceControlGPRPlusReader);
            this.tabPageDeviceControlGPRPlusReader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlGPRPlusReader.Name = "tabPageDeviceControlGPRPlusReader";
            this.tabPageDeviceControlGPRPlusReader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlGPRPlusReader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlGPRPlusReader.TabIndex = 2;
            this.tabPageDeviceControlGPRPlusReader.Text = "Reader Settings";
            this.tabPageDeviceControlGPRPlusReader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlGPRPlusReader
            // 
            this.panelDeviceControlGPRPlusReader.AutoScroll = true;
            this.panelDeviceControlGPRPlusReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlGPRPlusReader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlGPRPlusReader.Name = "panelDeviceControlGPRPlusReader";
            this.panelDeviceControlGPRPlusReader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlGPRPlusReader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlGPRPlusReader.TabIndex = 18;
            this.panelDeviceControlGPRPlusReader.Tag = "";
            //
            // tabPageDeviceControlGPRPlusComm
            // 
            this.tabPageDeviceControlGPRPlusComm.Controls.Add(this.panelDeviceControlGPRPlusComm);
            this.tabPageDeviceControlGPRPlusComm.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlGPRPlusComm.Name = "tabPageDeviceControlGPRPlusComm";
            this.tabPageDeviceControlGPRPlusComm.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlGPRPlusComm.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlGPRPlusComm.TabIndex = 3;
            this.tabPageDeviceControlGPRPlusComm.Text = "Communication Settings";
            this.tabPageDeviceControlGPRPlusComm.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlGPRPlusComm
            // 
            this.panelDeviceControlGPRPlusComm.AutoScroll = true;
            this.panelDeviceControlGPRPlusComm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlGPRPlusComm.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlGPRPlusComm.Name = "panelDeviceControlGPRPlusComm";
            this.panelDeviceControlGPRPlusComm.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlGPRPlusComm.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlGPRPlusComm.TabIndex = 19;
            this.panelDeviceControlGPRPlusComm.Tag = "";
            //
            // tabPageDeviceControlGPRPlusMemory
            // 
            this.tabPageDeviceControlGPRPlusMemory.Controls.Add(this.panelDeviceControlGPRPlusMemory);
            this.tabPageDeviceControlGPRPlusMemory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlGPRPlusMemory.Name = "tabPageDeviceControlGPRPlusMemory";
            this.tabPageDeviceControlGPRPlusMemory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlGPRPlusMemory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlGPRPlusMemory.TabIndex = 4;
            this.tabPageDeviceControlGPRPlusMemory.Text = "Memory Settings";
            this.tabPageDeviceControlGPRPlusMemory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlGPRPlusMemory
            // 
            this.panelDeviceControlGPRPlusMemory.AutoScroll = true;
            this.panelDeviceControlGPRPlusMemory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlGPRPlusMemory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlGPRPlusMemory.Name = "panelDeviceControlGPRPlusMemory";
            this.panelDeviceControlGPRPlusMemory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlGPRPlusMemory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlGPRPlusMemory.TabIndex = 19;
            this.panelDeviceControlGPRPlusMemory.Tag = "";
            //
            // tabPageDeviceControlGPRPlusReports
            // 
            this.tabPageDeviceControlGPRPlusReports.Controls.Add(this.panelDeviceControlGPRPlusReports);
            this.tabPageDeviceControlGPRPlusReports.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlGPRPlusReports.Name = "tabPageDeviceControlGPRPlusReports";
            this.tabPageDeviceControlGPRPlusReports.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlGPRPlusReports.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlGPRPlusReports.TabIndex = 5;
            this.tabPageDeviceControlGPRPlusReports.Text = "Reports";
            this.tabPageDeviceControlGPRPlusReports.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlGPRPlusReports
            // 
            this.panelDeviceControlGPRPlusReports.AutoScroll = true;
            this.panelDeviceControlGPRPlusReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlGPRPlusReports.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlGPRPlusReports.Name = "panelDeviceControlGPRPlusReports";
            this.panelDeviceControlGPRPlusReports.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlGPRPlusReports.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlGPRPlusReports.TabIndex = 20;
            this.panelDeviceControlGPRPlusReports.Tag = "";
            //
            // tabPageDeviceControlRS601
            // 
            this.tabPageDeviceControlRS601.Controls.Add(this.tabControlDeviceControlRS601);
            this.tabPageDeviceControlRS601.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlRS601.Name = "tabPageDeviceControlRS601";
            this.tabPageDeviceControlRS601.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlRS601.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlRS601.TabIndex = 3;
            this.tabPageDeviceControlRS601.Text = "RS601";
            this.tabPageDeviceControlRS601.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlRS601
            // 
            this.tabControlDeviceControlRS601.Controls.Add(this.tabPageDeviceControlRS601Reader);
            this.tabControlDeviceControlRS601.Controls.Add(this.tabPageDeviceControlRS601Display);
            this.tabControlDeviceControlRS601.Controls.Add(this.tabPageDeviceControlRS601Comm);
            this.tabControlDeviceControlRS601.Controls.Add(this.tabPageDeviceControlRS601Memory);
            this.tabControlDeviceControlRS601.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlRS601.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlRS601.Name = "tabControlDeviceControlRS601";
            this.tabControlDeviceControlRS601.SelectedIndex = 0;
            this.tabControlDeviceControlRS601.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlRS601.TabIndex = 4;
            // 
            // tabPageDeviceControlRS601Reader
            // 
            this.tabPageDeviceControlRS601Reader.Controls.Add(this.panelDeviceControlRS601Reader);
            this.tabPageDeviceControlRS601Reader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlRS601Reader.Name = "tabPageDeviceControlRS601Reader";
            this.tabPageDeviceControlRS601Reader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlRS601Reader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlRS601Reader.TabIndex = 7;
            this.tabPageDeviceControlRS601Reader.Text = "Reader Settings";
            this.tabPageDeviceControlRS601Reader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlRS601Reader
            // 
            this.panelDeviceControlRS601Reader.AutoScroll = true;
            this.panelDeviceControlRS601Reader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlRS601Reader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlRS601Reader.Name = "panelDeviceControlRS601Reader";
            this.panelDeviceControlRS601Reader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlRS601Reader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlRS601Reader.TabIndex = 18;
            this.panelDeviceControlRS601Reader.Tag = "";
            //
            // tabPageDeviceControlRS601Display
            // 
            this.tabPageDeviceControlRS601Display.Controls.Add(this.panelDeviceControlRS601Display);
            this.tabPageDeviceControlRS601Display.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlRS601Display.Name = "tabPageDeviceControlRS601Display";
            this.tabPageDeviceControlRS601Display.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlRS601Display.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlRS601Display.TabIndex = 1;
            this.tabPageDeviceControlRS601Display.Text = "Display Settings";
            this.tabPageDeviceControlRS601Display.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlRS601Display
            // 
            this.panelDeviceControlRS601Display.AutoScroll = true;
            this.panelDeviceControlRS601Display.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlRS601Display.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlRS601Display.Name = "panelDeviceControlRS601Display";
            this.panelDeviceControlRS601Display.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlRS601Display.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlRS601Display.TabIndex = 18;
            this.panelDeviceControlRS601Display.Tag = "";
            //
            // tabPageDeviceControlRS601Comm
            // 
            this.tabPageDeviceControlRS601Comm.Controls.Add(this.panelDeviceControlRS601Comm);
            this.tabPageDeviceControlRS601Comm.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlRS601Comm.Name = "tabPageDeviceControlRS601Comm";
            this.tabPageDeviceControlRS601Comm.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlRS601Comm.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlRS601Comm.TabIndex = 4;
            this.tabPageDeviceControlRS601Comm.Text = "Communication Settings";
            this.tabPageDeviceControlRS601Comm.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlRS601Comm
            // 
            this.panelDeviceControlRS601Comm.AutoScroll = true;
            this.panelDeviceControlRS601Comm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlRS601Comm.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlRS601Comm.Name = "panelDeviceControlRS601Comm";
            this.panelDeviceControlRS601Comm.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlRS601Comm.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlRS601Comm.TabIndex = 17;
            this.panelDeviceControlRS601Comm.Tag = "";
            //
            // tabPageDeviceControlRS601Memory
            // 
            this.tabPageDeviceControlRS601Memory.Controls.Add(this.panelDeviceControlRS601Memory);
            this.tabPageDeviceControlRS601Memory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlRS601Memory.Name = "tabPageDeviceControlRS601Memory";
            this.tabPageDeviceControlRS601Memory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlRS601Memory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlRS601Memory.TabIndex = 6;
            this.tabPageDeviceControlRS601Memory.Text = "Memory Settings";
            this.tabPageDeviceControlRS601Memory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlRS601Memory
            // 
            this.panelDeviceControlRS601Memory.AutoScroll = true;
            this.panelDeviceControlRS601Memory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlRS601Memory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlRS601Memory.Name = "panelDeviceControlRS601Memory";
            this.panelDeviceControlRS601Memory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlRS601Memory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlRS601Memory.TabIndex = 19;
            this.panelDeviceControlRS601Memory.Tag = "";
            //
            // tabPageDeviceControlIS1001
            // 
            this.tabPageDeviceControlIS1001.Controls.Add(this.tabControlDeviceControlIS1001);
            this.tabPageDeviceControlIS1001.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001.Name = "tabPageDeviceControlIS1001";
            this.tabPageDeviceControlIS1001.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlIS1001.TabIndex = 0;
            this.tabPageDeviceControlIS1001.Text = "IS1001";
            this.tabPageDeviceControlIS1001.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlIS1001
            // 
            this.tabControlDeviceControlIS1001.Controls.Add(this.tabPageDeviceControlIS1001Reader);
            this.tabControlDeviceControlIS1001.Controls.Add(this.tabPageDeviceControlIS1001Antenna);
            this.tabControlDeviceControlIS1001.Controls.Add(this.tabPageDeviceControlIS1001Comm);
            this.tabControlDeviceControlIS1001.Controls.Add(this.tabPageDeviceControlIS1001Memory);
            this.tabControlDeviceControlIS1001.Controls.Add(this.tabPageDeviceControlIS1001Reports);
            this.tabControlDeviceControlIS1001.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlIS1001.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlIS1001.Name = "tabControlDeviceControlIS1001";
            this.tabControlDeviceControlIS1001.SelectedIndex = 0;
            this.tabControlDeviceControlIS1001.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlIS1001.TabIndex = 1;
            // 
            // tabPageDeviceControlIS1001Reader
            // 
            this.tabPageDeviceControlIS1001Reader.Controls.Add(this.panelDeviceControlIS1001Reader);
            this.tabPageDeviceControlIS1001Reader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001Reader.Name = "tabPageDeviceControlIS1001Reader";
            this.tabPageDeviceControlIS1001Reader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001Reader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001Reader.TabIndex = 0;
            this.tabPageDeviceControlIS1001Reader.Text = "Reader Settings";
            this.tabPageDeviceControlIS1001Reader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001Reader
            // 
            this.panelDeviceControlIS1001Reader.AutoScroll = true;
            this.panelDeviceControlIS1001Reader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001Reader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001Reader.Name = "panelDeviceControlIS1001Reader";
            this.panelDeviceControlIS1001Reader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001Reader.TabIndex = 1;
            //
            // tabPageDeviceControlIS1001Antenna
            // 
            this.tabPageDeviceControlIS1001Antenna.Controls.Add(this.panelDeviceControlIS1001Antenna);
            this.tabPageDeviceControlIS1001Antenna.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001Antenna.Name = "tabPageDeviceControlIS1001Antenna";
            this.tabPageDeviceControlIS1001Antenna.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001Antenna.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001Antenna.TabIndex = 1;
            this.tabPageDeviceControlIS1001Antenna.Text = "Antenna/Detection Settings";
            this.tabPageDeviceControlIS1001Antenna.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001Antenna
            // 
            this.panelDeviceControlIS1001Antenna.AutoScroll = true;
            this.panelDeviceControlIS1001Antenna.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001Antenna.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001Antenna.Name = "panelDeviceControlIS1001Antenna";
            this.panelDeviceControlIS1001Antenna.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001Antenna.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001Antenna.TabIndex = 14;
            this.panelDeviceControlIS1001Antenna.Tag = "";
            //
            // tabPageDeviceControlIS1001Comm
            // 
            this.tabPageDeviceControlIS1001Comm.Controls.Add(this.panelDeviceControlIS1001Comm);
            this.tabPageDeviceControlIS1001Comm.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001Comm.Name = "tabPageDeviceControlIS1001Comm";
            this.tabPageDeviceControlIS1001Comm.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001Comm.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001Comm.TabIndex = 4;
            this.tabPageDeviceControlIS1001Comm.Text = "Communication Settings";
            this.tabPageDeviceControlIS1001Comm.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001Comm
            // 
            this.panelDeviceControlIS1001Comm.AutoScroll = true;
            this.panelDeviceControlIS1001Comm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001Comm.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001Comm.Name = "panelDeviceControlIS1001Comm";
            this.panelDeviceControlIS1001Comm.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001Comm.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001Comm.TabIndex = 16;
            this.panelDeviceControlIS1001Comm.Tag = "";
            //
            // tabPageDeviceControlIS1001Memory
            // 
            this.tabPageDeviceControlIS1001Memory.Controls.Add(this.panelDeviceControlIS1001Memory);
            this.tabPageDeviceControlIS1001Memory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001Memory.Name = "tabPageDeviceControlIS1001Memory";
            this.tabPageDeviceControlIS1001Memory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001Memory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001Memory.TabIndex = 5;
            this.tabPageDeviceControlIS1001Memory.Text = "Memory Settings";
            this.tabPageDeviceControlIS1001Memory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001Memory
            // 
            this.panelDeviceControlIS1001Memory.AutoScroll = true;
            this.panelDeviceControlIS1001Memory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001Memory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001Memory.Name = "panelDeviceControlIS1001Memory";
            this.panelDeviceControlIS1001Memory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001Memory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001Memory.TabIndex = 16;
            this.panelDeviceControlIS1001Memory.Tag = "";
            //
            // tabPageDeviceControlIS1001Reports
            // 
            this.tabPageDeviceControlIS1001Reports.Controls.Add(this.panelDeviceControlIS1001Reports);
            this.tabPageDeviceControlIS1001Reports.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001Reports.Name = "tabPageDeviceControlIS1001Reports";
            this.tabPageDeviceControlIS1001Reports.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001Reports.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001Reports.TabIndex = 3;
            this.tabPageDeviceControlIS1001Reports.Text = "Reports";
            this.tabPageDeviceControlIS1001Reports.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001Reports
            // 
            this.panelDeviceControlIS1001Reports.AutoScroll = true;
            this.panelDeviceControlIS1001Reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001Reports.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001Reports.Name = "panelDeviceControlIS1001Reports";
            this.panelDeviceControlIS1001Reports.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001Reports.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001Reports.TabIndex = 16;
            this.panelDeviceControlIS1001Reports.Tag = "";
            //
            // tabPageDeviceControlIS1001MC
            // 
            this.tabPageDeviceControlIS1001MC.Controls.Add(this.tabControlDeviceControlIS1001MC);
            this.tabPageDeviceControlIS1001MC.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MC.Name = "tabPageDeviceControlIS1001MC";
            this.tabPageDeviceControlIS1001MC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MC.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlIS1001MC.TabIndex = 1;
            this.tabPageDeviceControlIS1001MC.Text = "IS1001-MC";
            this.tabPageDeviceControlIS1001MC.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlIS1001MC
            // 
            this.tabControlDeviceControlIS1001MC.Controls.Add(this.tabPageDeviceControlIS1001MCMC);
            this.tabControlDeviceControlIS1001MC.Controls.Add(this.tabPageDeviceControlIS1001MCAllNodes);
            this.tabControlDeviceControlIS1001MC.Controls.Add(this.tabPageDeviceControlIS1001MCNodes);
            this.tabControlDeviceControlIS1001MC.Controls.Add(this.tabPageDeviceControlIS1001MCComm);
            this.tabControlDeviceControlIS1001MC.Controls.Add(this.tabPageDeviceControlIS1001MCMemory);
            this.tabControlDeviceControlIS1001MC.Controls.Add(this.tabPageDeviceControlIS1001MCReports);
            this.tabControlDeviceControlIS1001MC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlIS1001MC.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlIS1001MC.Name = "tabControlDeviceControlIS1001MC";
            this.tabControlDeviceControlIS1001MC.SelectedIndex = 0;
            this.tabControlDeviceControlIS1001MC.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlIS1001MC.TabIndex = 0;
            // 
            // tabPageDeviceControlIS1001MCMC
            // 
            this.tabPageDeviceControlIS1001MCMC.Controls.Add(this.panelDeviceControlIS1001MCMC);
            this.tabPageDeviceControlIS1001MCMC.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MCMC.Name = "tabPageDeviceControlIS1001MCMC";
            this.tabPageDeviceControlIS1001MCMC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MCMC.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001MCMC.TabIndex = 0;
            this.tabPageDeviceControlIS1001MCMC.Text = "Master Controller Settings";
            this.tabPageDeviceControlIS1001MCMC.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001MCMC
            // 
            this.panelDeviceControlIS1001MCMC.AutoScroll = true;
            this.panelDeviceControlIS1001MCMC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCMC.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001MCMC.Name = "panelDeviceControlIS1001MCMC";
            this.panelDeviceControlIS1001MCMC.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001MCMC.TabIndex = 1;
            //
            // tabPageDeviceControlIS1001MCAllNodes
            // 
            this.tabPageDeviceControlIS1001MCAllNodes.Controls.Add(this.panelDeviceControlIS1001MCAllNodes);
            this.tabPageDeviceControlIS1001MCAllNodes.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MCAllNodes.Name = "tabPageDeviceControlIS1001MCAllNodes";
            this.tabPageDeviceControlIS1001MCAllNodes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MCAllNodes.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001MCAllNodes.TabIndex = 2;
            this.tabPageDeviceControlIS1001MCAllNodes.Text = "All Nodes Settings";
            this.tabPageDeviceControlIS1001MCAllNodes.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001MCAllNodes
            // 
            this.panelDeviceControlIS1001MCAllNodes.AutoScroll = true;
            this.panelDeviceControlIS1001MCAllNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCAllNodes.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001MCAllNodes.Name = "panelDeviceControlIS1001MCAllNodes";
            this.panelDeviceControlIS1001MCAllNodes.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001MCAllNodes.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001MCAllNodes.TabIndex = 15;
            this.panelDeviceControlIS1001MCAllNodes.Tag = "";
            //
            // tabPageDeviceControlIS1001MCNodes
            // 
            this.tabPageDeviceControlIS1001MCNodes.Controls.Add(this.panelDeviceControlIS1001MCNodes);
            this.tabPageDeviceControlIS1001MCNodes.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MCNodes.Name = "tabPageDeviceControlIS1001MCNodes";
            this.tabPageDeviceControlIS1001MCNodes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MCNodes.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001MCNodes.TabIndex = 1;
            this.tabPageDeviceControlIS1001MCNodes.Text = "Individual Node Settings";
            this.tabPageDeviceControlIS1001MCNodes.UseVisualStyleBackColor = true;
            //
            // panelDeviceControlIS1001MCNodes
            // 
            this.panelDeviceControlIS1001MCNodes.AutoScroll = true;
            this.panelDeviceControlIS1001MCNodes.Controls.Add(this.panelDeviceControlIS1001MCNodesParamsParent);
            this.panelDeviceControlIS1001MCNodes.Controls.Add(this.panelDeviceControlIS1001MCNodesConnectedParent);
            this.panelDeviceControlIS1001MCNodes.Controls.Add(this.panelDeviceControlIS1001MCNodesNavigatorParent);
            this.panelDeviceControlIS1001MCNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCNodes.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001MCNodes.Name = "panelDeviceControlIS1001MCNodes";
            this.panelDeviceControlIS1001MCNodes.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001MCNodes.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001MCNodes.TabIndex = 14;
            this.panelDeviceControlIS1001MCNodes.Tag = "";
            //
            // panelDeviceControlIS1001MCNodesParamsParent
            // 
            this.panelDeviceControlIS1001MCNodesParamsParent.Controls.Add(this.panelDeviceControlIS1001MCNodesParamsChild);
            this.panelDeviceControlIS1001MCNodesParamsParent.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDeviceControlIS1001MCNodesParamsParent.Location = new System.Drawing.Point(2, 66);
            this.panelDeviceControlIS1001MCNodesParamsParent.Name = "panelDeviceControlIS1001MCNodesParamsParent";
            this.panelDeviceControlIS1001MCNodesParamsParent.Size = new System.Drawing.Size(308, 32);
            this.panelDeviceControlIS1001MCNodesParamsParent.TabIndex = 5;
            // 
            // panelDeviceControlIS1001MCNodesParamsChild
            // 
            this.panelDeviceControlIS1001MCNodesParamsChild.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCNodesParamsChild.Location = new System.Drawing.Point(0, 0);
            this.panelDeviceControlIS1001MCNodesParamsChild.Name = "panelDeviceControlIS1001MCNodesParamsChild";
            this.panelDeviceControlIS1001MCNodesParamsChild.Size = new System.Drawing.Size(308, 32);
            this.panelDeviceControlIS1001MCNodesParamsChild.TabIndex = 0;
            //
            // panelDeviceControlIS1001MCNodesConnectedParent
            // 
            this.panelDeviceControlIS1001MCNodesConnectedParent.Controls.Add(this.panelDeviceControlIS1001MCNodesConnectedChild);
            this.panelDeviceControlIS1001MCNodesConnectedParent.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDeviceControlIS1001MCNodesConnectedParent.Location = new System.Drawing.Point(2, 34);
            this.panelDeviceControlIS1001MCNodesConnectedParent.Name = "panelDeviceControlIS1001MCNodesConnectedParent";
            this.panelDeviceControlIS1001MCNodesConnectedParent.Size = new System.Drawing.Size(308, 32);
            this.panelDeviceControlIS1001MCNodesConnectedParent.TabIndex = 4;
            // 
            // panelDeviceControlIS1001MCNodesConnectedChild
            // 
            this.panelDeviceControlIS1001MCNodesConnectedChild.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCNodesConnectedChild.Location = new System.Drawing.Point(0, 0);
            this.panelDeviceControlIS1001MCNodesConnectedChild.Name = "panelDeviceControlIS1001MCNodesConnectedChild";
            this.panelDeviceControlIS1001MCNodesConnectedChild.Size = new System.Drawing.Size(308, 32);
            this.panelDeviceControlIS1001MCNodesConnectedChild.TabIndex = 0;
            //
            // panelDeviceControlIS1001MCNodesNavigatorParent
            // 
            this.panelDeviceControlIS1001MCNodesNavigatorParent.Controls.Add(this.panelDeviceControlIS1001MCNodesNavigatorChild);
            this.panelDeviceControlIS1001MCNodesNavigatorParent.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDeviceControlIS1001MCNodesNavigatorParent.Location = new System.Drawing.Point(2, 2);
            this.panelDeviceControlIS1001MCNodesNavigatorParent.Name = "panelDeviceControlIS1001MCNodesNavigatorParent";
            this.panelDeviceControlIS1001MCNodesNavigatorParent.Size = new System.Drawing.Size(308, 32);
            this.panelDeviceControlIS1001MCNodesNavigatorParent.TabIndex = 3;
            // 
            // panelDeviceControlIS1001MCNodesNavigatorChild
            // 
            this.panelDeviceControlIS1001MCNodesNavigatorChild.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCNodesNavigatorChild.Location = new System.Drawing.Point(0, 0);
            this.panelDeviceControlIS1001MCNodesNavigatorChild.Name = "panelDeviceControlIS1001MCNodesNavigatorChild";
            this.panelDeviceControlIS1001MCNodesNavigatorChild.Size = new System.Drawing.Size(308, 32);
            this.panelDeviceControlIS1001MCNodesNavigatorChild.TabIndex = 0;
            //
            // tabPageDeviceControlIS1001MCComm
            // 
            this.tabPageDeviceControlIS1001MCComm.Controls.Add(this.panelDeviceControlIS1001MCComm);
            this.tabPageDeviceControlIS1001MCComm.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MCComm.Name = "tabPageDeviceControlIS1001MCComm";
            this.tabPageDeviceControlIS1001MCComm.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MCComm.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001MCComm.TabIndex = 4;
            this.tabPageDeviceControlIS1001MCComm.Text = "Communication Settings";
            this.tabPageDeviceControlIS1001MCComm.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001MCComm
            // 
            this.panelDeviceControlIS1001MCComm.AutoScroll = true;
            this.panelDeviceControlIS1001MCComm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCComm.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001MCComm.Name = "panelDeviceControlIS1001MCComm";
            this.panelDeviceControlIS1001MCComm.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001MCComm.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001MCComm.TabIndex = 16;
            this.panelDeviceControlIS1001MCComm.Tag = "";
            //
            // tabPageDeviceControlIS1001MCMemory
            // 
            this.tabPageDeviceControlIS1001MCMemory.Controls.Add(this.panelDeviceControlIS1001MCMemory);
            this.tabPageDeviceControlIS1001MCMemory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MCMemory.Name = "tabPageDeviceControlIS1001MCMemory";
            this.tabPageDeviceControlIS1001MCMemory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MCMemory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001MCMemory.TabIndex = 5;
            this.tabPageDeviceControlIS1001MCMemory.Text = "Memory Settings";
            this.tabPageDeviceControlIS1001MCMemory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001MCMemory
            // 
            this.panelDeviceControlIS1001MCMemory.AutoScroll = true;
            this.panelDeviceControlIS1001MCMemory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCMemory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001MCMemory.Name = "panelDeviceControlIS1001MCMemory";
            this.panelDeviceControlIS1001MCMemory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001MCMemory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001MCMemory.TabIndex = 16;
            this.panelDeviceControlIS1001MCMemory.Tag = "";
            //
            // tabPageDeviceControlIS1001MCReports
            // 
            this.tabPageDeviceControlIS1001MCReports.Controls.Add(this.panelDeviceControlIS1001MCReports);
            this.tabPageDeviceControlIS1001MCReports.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlIS1001MCReports.Name = "tabPageDeviceControlIS1001MCReports";
            this.tabPageDeviceControlIS1001MCReports.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlIS1001MCReports.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlIS1001MCReports.TabIndex = 3;
            this.tabPageDeviceControlIS1001MCReports.Text = "Reports";
            this.tabPageDeviceControlIS1001MCReports.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlIS1001MCReports
            // 
            this.panelDeviceControlIS1001MCReports.AutoScroll = true;
            this.panelDeviceControlIS1001MCReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlIS1001MCReports.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlIS1001MCReports.Name = "panelDeviceControlIS1001MCReports";
            this.panelDeviceControlIS1001MCReports.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlIS1001MCReports.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlIS1001MCReports.TabIndex = 16;
            this.panelDeviceControlIS1001MCReports.Tag = "";
            //
            // tabPageDeviceControlPocket
            // 
            this.tabPageDeviceControlPocket.Controls.Add(this.tabControlDeviceControlPocket);
            this.tabPageDeviceControlPocket.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlPocket.Name = "tabPageDeviceControlPocket";
            this.tabPageDeviceControlPocket.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlPocket.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlPocket.TabIndex = 6;
            this.tabPageDeviceControlPocket.Text = "Pocket";
            this.tabPageDeviceControlPocket.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlPocket
            // 
            this.tabControlDeviceControlPocket.Controls.Add(this.tabPageDeviceControlPocketReader);
            this.tabControlDeviceControlPocket.Controls.Add(this.tabPageDeviceControlPocketMemory);
            this.tabControlDeviceControlPocket.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlPocket.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlPocket.Name = "tabControlDeviceControlPocket";
            this.tabControlDeviceControlPocket.SelectedIndex = 0;
            this.tabControlDeviceControlPocket.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlPocket.TabIndex = 3;
            // 
            // tabPageDeviceControlPocketReader
            // 
            this.tabPageDeviceControlPocketReader.Controls.Add(this.panelDeviceControlPocketReader);
            this.tabPageDeviceControlPocketReader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlPocketReader.Name = "tabPageDeviceControlPocketReader";
            this.tabPageDeviceControlPocketReader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlPocketReader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlPocketReader.TabIndex = 0;
            this.tabPageDeviceControlPocketReader.Text = "Reader Settings";
            this.tabPageDeviceControlPocketReader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlPocketReader
            // 
            this.panelDeviceControlPocketReader.AutoScroll = true;
            this.panelDeviceControlPocketReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlPocketReader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlPocketReader.Name = "panelDeviceControlPocketReader";
            this.panelDeviceControlPocketReader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlPocketReader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlPocketReader.TabIndex = 17;
            this.panelDeviceControlPocketReader.Tag = "";
            //
            // tabPageDeviceControlPocketMemory
            // 
            this.tabPageDeviceControlPocketMemory.Controls.Add(this.panelDeviceControlPocketMemory);
            this.tabPageDeviceControlPocketMemory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlPocketMemory.Name = "tabPageDeviceControlPocketMemory";
            this.tabPageDeviceControlPocketMemory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlPocketMemory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlPocketMemory.TabIndex = 1;
            this.tabPageDeviceControlPocketMemory.Text = "Memory Settings";
            this.tabPageDeviceControlPocketMemory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlPocketMemory
            // 
            this.panelDeviceControlPocketMemory.AutoScroll = true;
            this.panelDeviceControlPocketMemory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlPocketMemory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlPocketMemory.Name = "panelDeviceControlPocketMemory";
            this.panelDeviceControlPocketMemory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlPocketMemory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlPocketMemory.TabIndex = 18;
            this.panelDeviceControlPocketMemory.Tag = "";
            //
            // tabPageDeviceControlBLEASR650
            // 
            this.tabPageDeviceControlBLEASR650.Controls.Add(this.tabControlDeviceControlBLEASR650);
            this.tabPageDeviceControlBLEASR650.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650.Name = "tabPageDeviceControlBLEASR650";
            this.tabPageDeviceControlBLEASR650.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlBLEASR650.TabIndex = 16;
            this.tabPageDeviceControlBLEASR650.Text = "BLE_ASR650";
            this.tabPageDeviceControlBLEASR650.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlBLEASR650
            // 
            this.tabControlDeviceControlBLEASR650.Controls.Add(this.tabPageDeviceControlBLEASR650BLELogger);
            this.tabControlDeviceControlBLEASR650.Controls.Add(this.tabPageDeviceControlBLEASR650ASR650Reader);
            this.tabControlDeviceControlBLEASR650.Controls.Add(this.tabPageDeviceControlBLEASR650ASR650Antennas);
            this.tabControlDeviceControlBLEASR650.Controls.Add(this.tabPageDeviceControlBLEASR650ASR650Diags1);
            this.tabControlDeviceControlBLEASR650.Controls.Add(this.tabPageDeviceControlBLEASR650ASR650Diags2);
            this.tabControlDeviceControlBLEASR650.Controls.Add(this.tabPageDeviceControlBLEASR650ASR650Reports2);
            this.tabControlDeviceControlBLEASR650.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlBLEASR650.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlBLEASR650.Name = "tabControlDeviceControlBLEASR650";
            this.tabControlDeviceControlBLEASR650.SelectedIndex = 0;
            this.tabControlDeviceControlBLEASR650.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlBLEASR650.TabIndex = 3;
            // 
            // tabPageDeviceControlBLEASR650BLELogger
            // 
            this.tabPageDeviceControlBLEASR650BLELogger.Controls.Add(this.panelDeviceControlBLEASR650BLELogger);
            this.tabPageDeviceControlBLEASR650BLELogger.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650BLELogger.Name = "tabPageDeviceControlBLEASR650BLELogger";
            this.tabPageDeviceControlBLEASR650BLELogger.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650BLELogger.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEASR650BLELogger.TabIndex = 0;
            this.tabPageDeviceControlBLEASR650BLELogger.Text = "BLE Data Logger Settings";
            this.tabPageDeviceControlBLEASR650BLELogger.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEASR650BLELogger
            // 
            this.panelDeviceControlBLEASR650BLELogger.AutoScroll = true;
            this.panelDeviceControlBLEASR650BLELogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEASR650BLELogger.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEASR650BLELogger.Name = "panelDeviceControlBLEASR650BLELogger";
            this.panelDeviceControlBLEASR650BLELogger.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEASR650BLELogger.TabIndex = 1;
            //
            // tabPageDeviceControlBLEASR650ASR650Reader
            // 
            this.tabPageDeviceControlBLEASR650ASR650Reader.Controls.Add(this.panelDeviceControlBLEASR650ASR650Reader);
            this.tabPageDeviceControlBLEASR650ASR650Reader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650ASR650Reader.Name = "tabPageDeviceControlBLEASR650ASR650Reader";
            this.tabPageDeviceControlBLEASR650ASR650Reader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650ASR650Reader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEASR650ASR650Reader.TabIndex = 2;
            this.tabPageDeviceControlBLEASR650ASR650Reader.Text = "Attached ASR650 Settings";
            this.tabPageDeviceControlBLEASR650ASR650Reader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEASR650ASR650Reader
            // 
            this.panelDeviceControlBLEASR650ASR650Reader.AutoScroll = true;
            this.panelDeviceControlBLEASR650ASR650Reader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEASR650ASR650Reader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEASR650ASR650Reader.Name = "panelDeviceControlBLEASR650ASR650Reader";
            this.panelDeviceControlBLEASR650ASR650Reader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEASR650ASR650Reader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEASR650ASR650Reader.TabIndex = 15;
            this.panelDeviceControlBLEASR650ASR650Reader.Tag = "";
            //
            // tabPageDeviceControlBLEASR650ASR650Antennas
            // 
            this.tabPageDeviceControlBLEASR650ASR650Antennas.Controls.Add(this.panelDeviceControlBLEASR650ASR650Antennas);
            this.tabPageDeviceControlBLEASR650ASR650Antennas.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650ASR650Antennas.Name = "tabPageDeviceControlBLEASR650ASR650Antennas";
            this.tabPageDeviceControlBLEASR650ASR650Antennas.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650ASR650Antennas.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEASR650ASR650Antennas.TabIndex = 3;
            this.tabPageDeviceControlBLEASR650ASR650Antennas.Text = "Attached ASR650 Active Antennas";
            this.tabPageDeviceControlBLEASR650ASR650Antennas.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEASR650ASR650Antennas
            // 
            this.panelDeviceControlBLEASR650ASR650Antennas.AutoScroll = true;
            this.panelDeviceControlBLEASR650ASR650Antennas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEASR650ASR650Antennas.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEASR650ASR650Antennas.Name = "panelDeviceControlBLEASR650ASR650Antennas";
            this.panelDeviceControlBLEASR650ASR650Antennas.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEASR650ASR650Antennas.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEASR650ASR650Antennas.TabIndex = 16;
            this.panelDeviceControlBLEASR650ASR650Antennas.Tag = "";
            //
            //tabPageDeviceControlBLEASR650ASR650Diags1
            //
            this.tabPageDeviceControlBLEASR650ASR650Diags1.Controls.Add(this.panelDeviceControlBLEASR650ASR650Diags1);
            this.tabPageDeviceControlBLEASR650ASR650Diags1.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650ASR650Diags1.Name = "tabPageDeviceControlBLEASR650ASR650Diags1";
            this.tabPageDeviceControlBLEASR650ASR650Diags1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650ASR650Diags1.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEASR650ASR650Diags1.TabIndex = 6;
            this.tabPageDeviceControlBLEASR650ASR650Diags1.Text = "Attached ASR650 Diagnostics";
            this.tabPageDeviceControlBLEASR650ASR650Diags1.UseVisualStyleBackColor = true;
            //
            //panelDeviceControlBLEASR650ASR650Diags1
            //
            this.panelDeviceControlBLEASR650ASR650Diags1.AutoScroll = true;
            this.panelDeviceControlBLEASR650ASR650Diags1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEASR650ASR650Diags1.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEASR650ASR650Diags1.Name = "panelDeviceControlBLEASR650ASR650Diags1";
            this.panelDeviceControlBLEASR650ASR650Diags1.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEASR650ASR650Diags1.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEASR650ASR650Diags1.TabIndex = 17;
            this.panelDeviceControlBLEASR650ASR650Diags1.Tag = "";
            //
            // tabPageDeviceControlBLEASR650ASR650Diags2
            // 
            this.tabPageDeviceControlBLEASR650ASR650Diags2.Controls.Add(this.panelDeviceControlBLEASR650ASR650Diags2);
            this.tabPageDeviceControlBLEASR650ASR650Diags2.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650ASR650Diags2.Name = "tabPageDeviceControlBLEASR650ASR650Diags2";
            this.tabPageDeviceControlBLEASR650ASR650Diags2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650ASR650Diags2.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEASR650ASR650Diags2.TabIndex = 4;
            this.tabPageDeviceControlBLEASR650ASR650Diags2.Text = "Attached ASR650 Diagnostics";
            this.tabPageDeviceControlBLEASR650ASR650Diags2.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEASR650ASR650Diags2
            // 
            this.panelDeviceControlBLEASR650ASR650Diags2.AutoScroll = true;
            this.panelDeviceControlBLEASR650ASR650Diags2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEASR650ASR650Diags2.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEASR650ASR650Diags2.Name = "panelDeviceControlBLEASR650ASR650Diags2";
            this.panelDeviceControlBLEASR650ASR650Diags2.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEASR650ASR650Diags2.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEASR650ASR650Diags2.TabIndex = 16;
            this.panelDeviceControlBLEASR650ASR650Diags2.Tag = "";
            //
            // tabPageDeviceControlBLEASR650ASR650Reports2
            // 
            this.tabPageDeviceControlBLEASR650ASR650Reports2.Controls.Add(this.panelDeviceControlBLEASR650ASR650Reports2);
            this.tabPageDeviceControlBLEASR650ASR650Reports2.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEASR650ASR650Reports2.Name = "tabPageDeviceControlBLEASR650ASR650Reports2";
            this.tabPageDeviceControlBLEASR650ASR650Reports2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEASR650ASR650Reports2.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEASR650ASR650Reports2.TabIndex = 5;
            this.tabPageDeviceControlBLEASR650ASR650Reports2.Text = "Attached ASR650 Reports";
            this.tabPageDeviceControlBLEASR650ASR650Reports2.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEASR650ASR650Reports2
            // 
            this.panelDeviceControlBLEASR650ASR650Reports2.AutoScroll = true;
            this.panelDeviceControlBLEASR650ASR650Reports2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEASR650ASR650Reports2.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEASR650ASR650Reports2.Name = "panelDeviceControlBLEASR650ASR650Reports2";
            this.panelDeviceControlBLEASR650ASR650Reports2.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEASR650ASR650Reports2.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEASR650ASR650Reports2.TabIndex = 17;
            this.panelDeviceControlBLEASR650ASR650Reports2.Tag = "";
            //
            // tabPageDeviceControlBLERM310
            // 
            this.tabPageDeviceControlBLERM310.Controls.Add(this.tabControlDeviceControlBLERM310);
            this.tabPageDeviceControlBLERM310.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLERM310.Name = "tabPageDeviceControlBLERM310";
            this.tabPageDeviceControlBLERM310.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLERM310.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlBLERM310.TabIndex = 2;
            this.tabPageDeviceControlBLERM310.Text = "BLE_RM310";
            this.tabPageDeviceControlBLERM310.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlBLERM310
            // 
            this.tabControlDeviceControlBLERM310.Controls.Add(this.tabPageDeviceControlBLERM310BLELogger);
            this.tabControlDeviceControlBLERM310.Controls.Add(this.tabPageDeviceControlBLERM310RM310Reader);
            this.tabControlDeviceControlBLERM310.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlBLERM310.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlBLERM310.Name = "tabControlDeviceControlBLERM310";
            this.tabControlDeviceControlBLERM310.SelectedIndex = 0;
            this.tabControlDeviceControlBLERM310.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlBLERM310.TabIndex = 2;
            // 
            // tabPageDeviceControlBLERM310BLELogger
            // 
            this.tabPageDeviceControlBLERM310BLELogger.Controls.Add(this.panelDeviceControlBLERM310BLELogger);
            this.tabPageDeviceControlBLERM310BLELogger.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLERM310BLELogger.Name = "tabPageDeviceControlBLERM310BLELogger";
            this.tabPageDeviceControlBLERM310BLELogger.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLERM310BLELogger.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLERM310BLELogger.TabIndex = 0;
            this.tabPageDeviceControlBLERM310BLELogger.Text = "BLE Data Logger Settings";
            this.tabPageDeviceControlBLERM310BLELogger.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLERM310BLELogger
            // 
            this.panelDeviceControlBLERM310BLELogger.AutoScroll = true;
            this.panelDeviceControlBLERM310BLELogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLERM310BLELogger.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLERM310BLELogger.Name = "panelDeviceControlBLERM310BLELogger";
            this.panelDeviceControlBLERM310BLELogger.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLERM310BLELogger.TabIndex = 1;
            //
            // tabPageDeviceControlBLERM310RM310Reader
            // 
            this.tabPageDeviceControlBLERM310RM310Reader.Controls.Add(this.panelDeviceControlBLERM310RM310Reader);
            this.tabPageDeviceControlBLERM310RM310Reader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLERM310RM310Reader.Name = "tabPageDeviceControlBLERM310RM310Reader";
            this.tabPageDeviceControlBLERM310RM310Reader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLERM310RM310Reader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLERM310RM310Reader.TabIndex = 2;
            this.tabPageDeviceControlBLERM310RM310Reader.Text = "Attached RM310 Settings";
            this.tabPageDeviceControlBLERM310RM310Reader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLERM310RM310Reader
            // 
            this.panelDeviceControlBLERM310RM310Reader.AutoScroll = true;
            this.panelDeviceControlBLERM310RM310Reader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLERM310RM310Reader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLERM310RM310Reader.Name = "panelDeviceControlBLERM310RM310Reader";
            this.panelDeviceControlBLERM310RM310Reader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLERM310RM310Reader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLERM310RM310Reader.TabIndex = 15;
            this.panelDeviceControlBLERM310RM310Reader.Tag = "";
            //
            // panelDeviceControlBLEIS1001
            // 
            this.panelDeviceControlBLEIS1001.Controls.Add(this.tabControlDeviceControlBLEIS1001);
            this.panelDeviceControlBLEIS1001.Location = new System.Drawing.Point(4, 22);
            this.panelDeviceControlBLEIS1001.Name = "panelDeviceControlBLEIS1001";
            this.panelDeviceControlBLEIS1001.Padding = new System.Windows.Forms.Padding(3);
            this.panelDeviceControlBLEIS1001.Size = new System.Drawing.Size(332, 427);
            this.panelDeviceControlBLEIS1001.TabIndex = 15;
            this.panelDeviceControlBLEIS1001.Text = "BLE_IS1001";
            this.panelDeviceControlBLEIS1001.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlBLEIS1001
            // 
            this.tabControlDeviceControlBLEIS1001.Controls.Add(this.tabPageDeviceControlBLEIS1001BLELogger);
            this.tabControlDeviceControlBLEIS1001.Controls.Add(this.tabPageDeviceControlBLEIS1001IS1001Reader);
            this.tabControlDeviceControlBLEIS1001.Controls.Add(this.tabPageDeviceControlBLEIS1001IS1001Antenna);
            this.tabControlDeviceControlBLEIS1001.Controls.Add(this.tabPageDeviceControlBLEIS1001IS1001Communication);
            this.tabControlDeviceControlBLEIS1001.Controls.Add(this.tabPageDeviceControlBLEIS1001IS1001Memory);
            this.tabControlDeviceControlBLEIS1001.Controls.Add(this.tabPageDeviceControlBLEIS1001IS1001Reports);
            this.tabControlDeviceControlBLEIS1001.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlBLEIS1001.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlBLEIS1001.Name = "tabControlDeviceControlBLEIS1001";
            this.tabControlDeviceControlBLEIS1001.SelectedIndex = 0;
            this.tabControlDeviceControlBLEIS1001.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlBLEIS1001.TabIndex = 3;
            // 
            // tabPageDeviceControlBLEIS1001BLELogger
            // 
            this.tabPageDeviceControlBLEIS1001BLELogger.Controls.Add(this.panelDeviceControlBLEIS1001BLELogger);
            this.tabPageDeviceControlBLEIS1001BLELogger.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEIS1001BLELogger.Name = "tabPageDeviceControlBLEIS1001BLELogger";
            this.tabPageDeviceControlBLEIS1001BLELogger.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEIS1001BLELogger.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEIS1001BLELogger.TabIndex = 0;
            this.tabPageDeviceControlBLEIS1001BLELogger.Text = "BLE Data Logger Settings";
            this.tabPageDeviceControlBLEIS1001BLELogger.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEIS1001BLELogger
            // 
            this.panelDeviceControlBLEIS1001BLELogger.AutoScroll = true;
            this.panelDeviceControlBLEIS1001BLELogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEIS1001BLELogger.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEIS1001BLELogger.Name = "panelDeviceControlBLEIS1001BLELogger";
            this.panelDeviceControlBLEIS1001BLELogger.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEIS1001BLELogger.TabIndex = 1;
            //
            // tabPageDeviceControlBLEIS1001IS1001Reader
            // 
            this.tabPageDeviceControlBLEIS1001IS1001Reader.Controls.Add(this.panelDeviceControlBLEIS1001IS1001Reader);
            this.tabPageDeviceControlBLEIS1001IS1001Reader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEIS1001IS1001Reader.Name = "tabPageDeviceControlBLEIS1001IS1001Reader";
            this.tabPageDeviceControlBLEIS1001IS1001Reader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEIS1001IS1001Reader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEIS1001IS1001Reader.TabIndex = 2;
            this.tabPageDeviceControlBLEIS1001IS1001Reader.Text = "IS1001 Reader Settings";
            this.tabPageDeviceControlBLEIS1001IS1001Reader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEIS1001IS1001Reader
            // 
            this.panelDeviceControlBLEIS1001IS1001Reader.AutoScroll = true;
            this.panelDeviceControlBLEIS1001IS1001Reader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEIS1001IS1001Reader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEIS1001IS1001Reader.Name = "panelDeviceControlBLEIS1001IS1001Reader";
            this.panelDeviceControlBLEIS1001IS1001Reader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEIS1001IS1001Reader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEIS1001IS1001Reader.TabIndex = 15;
            this.panelDeviceControlBLEIS1001IS1001Reader.Tag = "";
            //
            // tabPageDeviceControlBLEIS1001IS1001Antenna
            // 
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.Controls.Add(this.panelDeviceControlBLEIS1001IS1001Antenna);
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.Name = "tabPageDeviceControlBLEIS1001IS1001Antenna";
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.TabIndex = 3;
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.Text = "IS1001 Antenna/Detection Settings";
            this.tabPageDeviceControlBLEIS1001IS1001Antenna.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEIS1001IS1001Antenna
            // 
            this.panelDeviceControlBLEIS1001IS1001Antenna.AutoScroll = true;
            this.panelDeviceControlBLEIS1001IS1001Antenna.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlBLEIS1001IS1001Antenna.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlBLEIS1001IS1001Antenna.Name = "panelDeviceControlBLEIS1001IS1001Antenna";
            this.panelDeviceControlBLEIS1001IS1001Antenna.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlBLEIS1001IS1001Antenna.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlBLEIS1001IS1001Antenna.TabIndex = 16;
            this.panelDeviceControlBLEIS1001IS1001Antenna.Tag = "";
            //
            // tabPageDeviceControlBLEIS1001IS1001Communication
            // 
            this.tabPageDeviceControlBLEIS1001IS1001Communication.Controls.Add(this.panelDeviceControlBLEIS1001IS1001Comm);
            this.tabPageDeviceControlBLEIS1001IS1001Communication.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlBLEIS1001IS1001Communication.Name = "tabPageDeviceControlBLEIS1001IS1001Communication";
            this.tabPageDeviceControlBLEIS1001IS1001Communication.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlBLEIS1001IS1001Communication.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlBLEIS1001IS1001Communication.TabIndex = 4;
            this.tabPageDeviceControlBLEIS1001IS1001Communication.Text = "IS1001 Communication Settings";
            this.tabPageDeviceControlBLEIS1001IS1001Communication.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlBLEIS1001IS1001Comm
            // 
            this.panelDeviceControlBLEIS1001IS1001Comm.AutoScroll = true;
        }
    }
}
