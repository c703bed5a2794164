namespace WindowsFormsApplication1 {
	partial class Form1 {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.scene_near = new System.Windows.Forms.NumericUpDown();
			this.scene_far = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.version = new System.Windows.Forms.NumericUpDown();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.texture_merge = new System.Windows.Forms.CheckBox();
			this.texture_max_size = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.texture_replace = new System.Windows.Forms.CheckBox();
			this.texture_compressed = new System.Windows.Forms.CheckBox();
			this.texture_perspective = new System.Windows.Forms.CheckBox();
			this.texture_linear = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.animation_interpolation = new System.Windows.Forms.NumericUpDown();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.geometry_stitch = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.material_blend_over = new System.Windows.Forms.CheckBox();
			this.material_merge = new System.Windows.Forms.CheckBox();
			this.a3t_state_completion = new System.Windows.Forms.CheckBox();
			this.a3t_clear_z_buffer = new System.Windows.Forms.CheckBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize) (this.scene_near)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.scene_far)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.version)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.texture_max_size)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.animation_interpolation)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			//
			// scene_near
			//
			this.scene_near.DecimalPlaces = 1;
			this.scene_near.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.scene_near.Location = new System.Drawing.Point(41, 18);
			this.scene_near.Maximum = new decimal(new int[] {32767, 0, 0, 0});
			this.scene_near.Minimum = new decimal(new int[] {1, 0, 0, 65536});
			this.scene_near.Name = "scene_near";
			this.scene_near.Size = new System.Drawing.Size(83, 19);
			this.scene_near.TabIndex = 2;
			this.scene_near.Value = new decimal(new int[] {5, 0, 0, 65536});
			this.scene_near.Enter += new System.EventHandler(this.scene_near_Enter);
			//
			// scene_far
			//
			this.scene_far.DecimalPlaces = 1;
			this.scene_far.Increment = new decimal(new int[] {1, 0, 0, 65536});
			this.scene_far.Location = new System.Drawing.Point(41, 43);
			this.scene_far.Maximum = new decimal(new int[] {32767, 0, 0, 0});
			this.scene_far.Minimum = new decimal(new int[] {1, 0, 0, 65536});
			this.scene_far.Name = "scene_far";
			this.scene_far.Size = new System.Drawing.Size(83, 19);
			this.scene_far.TabIndex = 3;
			this.scene_far.Value = new decimal(new int[] {128, 0, 0, 0});
			this.scene_far.Enter += new System.EventHandler(this.scene_far_Enter);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 10;
			this.label1.Text = "near:";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(21, 12);
			this.label2.TabIndex = 11;
			this.label2.Text = "far:";
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 12);
			this.label3.TabIndex = 12;
			this.label3.Text = "version:";
			//
			// version
			//
			this.version.Location = new System.Drawing.Point(54, 14);
			this.version.Maximum = new decimal(new int[] {7, 0, 0, 0});
			this.version.Minimum = new decimal(new int[] {3, 0, 0, 0});
			this.version.Name = "version";
			this.version.Size = new System.Drawing.Size(83, 19);
			this.version.TabIndex = 1;
			this.version.Value = new decimal(new int[] {3, 0, 0, 0});
			this.version.ValueChanged += new System.EventHandler(this.Form1_versionValueChanged);
			this.version.Enter += new System.EventHandler(this.version_Enter);
			//
			// groupBox5
			//
			this.groupBox5.Controls.Add(this.groupBox1);
			this.groupBox5.Controls.Add(this.groupBox4);
			this.groupBox5.Controls.Add(this.groupBox3);
			this.groupBox5.Controls.Add(this.groupBox2);
			this.groupBox5.Controls.Add(this.a3t_state_completion);
			this.groupBox5.Controls.Add(this.a3t_clear_z_buffer);
			this.groupBox5.Controls.Add(this.scene_near);
			this.groupBox5.Controls.Add(this.scene_far);
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Location = new System.Drawing.Point(12, 39);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(205, 448);
			this.groupBox5.TabIndex = 18;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Scene";
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.texture_merge);
			this.groupBox1.Controls.Add(this.texture_max_size);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.texture_replace);
			this.groupBox1.Controls.Add(this.texture_compressed);
			this.groupBox1.Controls.Add(this.texture_perspective);
			this.groupBox1.Controls.Add(this.texture_linear);
			this.groupBox1.Location = new System.Drawing.Point(6, 230);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(193, 158);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Texture";
			//
			// texture_merge
			//
			this.texture_merge.AutoSize = true;
			this.texture_merge.Checked = true;
			this.texture_merge.CheckState = System.Windows.Forms.CheckState.Checked;
			this.texture_merge.Location = new System.Drawing.Point(6, 131);
			this.texture_merge.Name = "texture_merge";
			this.texture_merge.Size = new System.Drawing.Size(101, 16);
			this.texture_merge.TabIndex = 6;
			this.texture_merge.Text = "merge textures";
			this.texture_merge.UseVisualStyleBackColor = true;
			//
			// texture_max_size
			//
			this.texture_max_size.Location = new System.Drawing.Point(64, 18);
			this.texture_max_size.Maximum = new decimal(new int[] {8192, 0, 0, 0});
			this.texture_max_size.Minimum = new decimal(new int[] {64, 0, 0, 0});
			this.texture_max_size.Name = "texture_max_size";
			this.texture_max_size.Size = new System.Drawing.Size(83, 19);
			this.texture_max_size.TabIndex = 1;
			this.texture_max_size.Value = new decimal(new int[] {8192, 0, 0, 0});
			this.texture_max_size.Enter += new System.EventHandler(this.texture_max_size_Enter);
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 12);
			this.label6.TabIndex = 4;
			this.label6.Text = "max size:";
			//
			// texture_replace
			//
			this.texture_replace.AutoSize = true;
			this.texture_replace.Location = new System.Drawing.Point(6, 109);
			this.texture_replace.Name = "texture_replace";
			this.texture_replace.Size = new System.Drawing.Size(61, 16);
			this.texture_replace.TabIndex = 5;
			this.texture_replace.Text = "replace";
			this.texture_replace.UseVisualStyleBackColor = true;
			//
			// texture_compressed
			//
			this.texture_compressed.AutoSize = true;
			this.texture_compressed.Checked = true;
			this.texture_compressed.CheckState = System.Windows.Forms.CheckState.Checked;
			this.texture_compressed.Location = new System.Drawing.Point(6, 43);
			this.texture_compressed.Name = "texture_compressed";
			this.texture_compressed.Size = new System.Drawing.Size(85, 16);
			this.texture_compressed.TabIndex = 2;
			this.texture_compressed.Text = "compressed";
			this.texture_compressed.UseVisualStyleBackColor = true;
			//
			// texture_perspective
			//
			this.texture_perspective.AutoSize = true;
			this.texture_perspective.Checked = true;
			this.texture_perspective.CheckState = System.Windows.Forms.CheckState.Checked;
			this.texture_perspective.Location = new System.Drawing.Point(6, 87);
			this.texture_perspective.Name = "texture_perspective";
			this.texture_perspective.Size = new System.Drawing.Size(159, 16);
			this.texture_perspective.TabIndex = 4;
			this.texture_perspective.Text = "perspective collection hint";
			this.texture_perspective.UseVisualStyleBackColor = true;
			//
			// texture_linear
			//
			this.texture_linear.AutoSize = true;
			this.texture_linear.Checked = true;
			this.texture_linear.CheckState = System.Windows.Forms.CheckState.Checked;
			this.texture_linear.Location = new System.Drawing.Point(6, 65);
			this.texture_linear.Name = "texture_linear";
			this.texture_linear.Size = new System.Drawing.Size(52, 16);
			this.texture_linear.TabIndex = 3;
			this.texture_linear.Text = "linear";
			this.texture_linear.UseVisualStyleBackColor = true;
			//
			// groupBox4
			//
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.animation_interpolation);
			this.groupBox4.Location = new System.Drawing.Point(6, 394);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(193, 48);
			this.groupBox4.TabIndex = 9;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Animation";
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 12);
			this.label4.TabIndex = 10;
			this.label4.Text = "interpolation (%):";
			//
			// animation_interpolation
			//
			this.animation_interpolation.Location = new System.Drawing.Point(98, 18);
			this.animation_interpolation.Name = "animation_interpolation";
			this.animation_interpolation.Size = new System.Drawing.Size(83, 19);
			this.animation_interpolation.TabIndex = 1;
			this.animation_interpolation.Enter += new System.EventHandler(this.animation_interpolation_Enter);
			//
			// groupBox3
			//
			this.groupBox3.Controls.Add(this.geometry_stitch);
			this.groupBox3.Location = new System.Drawing.Point(6, 115);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(193, 39);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Geometry";
			//
			// geometry_stitch
			//
			this.geometry_stitch.AutoSize = true;
			this.geometry_stitch.Checked = true;
			this.geometry_stitch.CheckState = System.Windows.Forms.CheckState.Checked;
			this.geometry_stitch.Location = new System.Drawing.Point(6, 17);
			this.geometry_stitch.Name = "geometry_stitch";
			this.geometry_stitch.Size = new System.Drawing.Size(128, 16);
			this.geometry_stitch.TabIndex = 1;
			this.geometry_stitch.Text = "stitch triangle strips";
			this.geometry_stitch.UseVisualStyleBackColor = true;
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.material_blend_over);
			this.groupBox2.Controls.Add(this.material_merge);
			this.groupBox2.Location = new System.Drawing.Point(6, 160);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(193, 64);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Material";
			//
			// material_blend_over
			//
			this.material_blend_over.AutoSize = true;
			this.material_blend_over.Checked = true;
			this.material_blend_over.CheckState = System.Windows.Forms.CheckState.Checked;
			this.material_blend_over.Location = new System.Drawing.Point(5, 18);
			this.material_blend_over.Name = "material_blend_over";
			this.material_blend_over.Size = new System.Drawing.Size(77, 16);
			this.material_blend_over.TabIndex = 1;
			this.material_blend_over.Text = "blend over";
			this.material_blend_over.UseVisualStyleBackColor = true;
			//
			// material_merge
			//
			this.material_merge.AutoSize = true;
			this.material_merge.Checked = true;
			this.material_merge.CheckState = System.Windows.Forms.CheckState.Checked;
			this.material_merge.Location = new System.Drawing.Point(5, 40);
			this.material_merge.Name = "material_merge";
			this.material_merge.Size = new System.Drawing.Size(106, 16);
			this.material_merge.TabIndex = 2;
			this.material_merge.Text = "merge materials";
			this.material_merge.UseVisualStyleBackColor = true;
			//
			// a3t_state_completion
			//
			this.a3t_state_completion.AutoSize = true;
			this.a3t_state_completion.Enabled = false;
			this.a3t_state_completion.Location = new System.Drawing.Point(11, 95);
			this.a3t_state_completion.Name = "a3t_state_completion";
			this.a3t_state_completion.Size = new System.Drawing.Size(109, 16);
			this.a3t_state_completion.TabIndex = 5;
			this.a3t_state_completion.Text = "state completion";
			this.a3t_state_completion.UseVisualStyleBackColor = true;
			//
			// a3t_clear_z_buffer
			//
			this.a3t_clear_z_buffer.AutoSize = true;
			this.a3t_clear_z_buffer.Checked = true;
			this.a3t_clear_z_buffer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.a3t_clear_z_buffer.Enabled = false;
			this.a3t_clear_z_buffer.Location = new System.Drawing.Point(11, 73);
			this.a3t_clear_z_buffer.Name = "a3t_clear_z_buffer";
			this.a3t_clear_z_buffer.Size = new System.Drawing.Size(94, 16);
			this.a3t_clear_z_buffer.TabIndex = 4;
			this.a3t_clear_z_buffer.Text = "clear z-buffer";
			this.a3t_clear_z_buffer.UseVisualStyleBackColor = true;
			//
			// textBox1
			//
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox1.Location = new System.Drawing.Point(248, 14);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(212, 475);
			this.textBox1.TabIndex = 21;
			this.textBox1.TabStop = false;
			this.textBox1.WordWrap = false;
			//
			// Form1
			//
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(472, 499);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.version);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox5);
			this.MinimumSize = new System.Drawing.Size(480, 526);
			this.Name = "Form1";
			this.Text = "lws2a3t";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_Closing);
			((System.ComponentModel.ISupportInitialize) (this.scene_near)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.scene_far)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.version)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this.texture_max_size)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this.animation_interpolation)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.NumericUpDown scene_near;
		private System.Windows.Forms.NumericUpDown scene_far;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown version;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox a3t_clear_z_buffer;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown animation_interpolation;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox geometry_stitch;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox material_blend_over;
		private System.Windows.Forms.CheckBox material_merge;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown texture_max_size;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox texture_replace;
		private System.Windows.Forms.CheckBox texture_compressed;
		private System.Windows.Forms.CheckBox texture_perspective;
		private System.Windows.Forms.CheckBox texture_linear;
		private System.Windows.Forms.CheckBox a3t_state_completion;
		private System.Windows.Forms.CheckBox texture_merge;
	}
}
