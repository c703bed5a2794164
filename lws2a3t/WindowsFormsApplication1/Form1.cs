/*
 * Runs the converter window. On load it starts one background thread that runs the converter, and
 * files dropped on the form are queued to that converter along with a snapshot of the current
 * settings, built as option strings. The converter reports back through message, which moves the
 * text onto the UI thread, and closing the form asks the converter to stop.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1 {
	public partial class Form1 : Form {
		private delegate void _textCallback(string s);
		private Converter _converter;
		private System.Threading.Thread _thread;

		public Form1() {
			this.InitializeComponent();
		}
		private void Form1_Load(object sender, EventArgs e) {
			this._converter = new Converter(this);
			// The thread is created right after the converter, and its liveness decides whether
			// drops are accepted at all.
			this._thread = new System.Threading.Thread(this._converter.convert);
			this._thread.Start();
		}
		private void Form1_Closing(object sender, FormClosingEventArgs e) {
			this._converter.stop();
		}
		private void Form1_DragEnter(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			}
		}
		private void Form1_DragDrop(object sender, DragEventArgs e) {
			var o = e.Data.GetData(DataFormats.FileDrop, false);
			if (o != null) {
				// Files dropped before the thread starts or after it ends are ignored. getOptions
				// runs once per file, so each task gets its own array.
				if (this._converter != null && this._thread != null && this._thread.IsAlive) {
					var files = (string[]) o;
					for (int i = 0; i < files.Length; i++) {
						this._converter.addTask(files[i], this.getOptions());
					}
				}
			}
		}
		private void Form1_versionValueChanged(object sender, EventArgs e) {
			// Mirrors the version check in getOptions, so the two checkboxes are editable only
			// when their flags can be emitted.
			if (this.version.Value < 5) {
				this.a3t_clear_z_buffer.Enabled = false;
				this.a3t_state_completion.Enabled = false;
			} else {
				this.a3t_clear_z_buffer.Enabled = true;
				this.a3t_state_completion.Enabled = true;
			}
		}
		public void message(string s) {
			try {
				// When called from the converter thread, Invoke re-enters this method on the UI
				// thread, which then appends. Any exception is swallowed, so text can be lost
				// silently.
				if (this.textBox1.InvokeRequired) {
					Invoke(new _textCallback(this.message), new Object[]{s});
				} else {
					this.textBox1.AppendText(s);
				}
			} catch (Exception) {
			}
		}
		public string[] getOptions() {
			// s[1] collects only the version-5-and-up flags and stays empty below version 5. s[0]
			// holds all other flags and is padded with one space on each end.
			var s = new string[2]{"", ""};
			s[0] += " --version " + this.version.Value;
			s[0] += " --zclip " + this.scene_near.Value + " " + this.scene_far.Value;
			if (this.version.Value >= 5) {
				if (!this.a3t_clear_z_buffer.Checked) {
					s[1] += " --nozclear";
				}
				if (this.a3t_state_completion.Checked) {
					s[1] += " --statecompletion";
				}
			}
			if (!this.geometry_stitch.Checked) {
				s[0] += " --nostitch";
			}
			if (this.material_blend_over.Checked) {
				s[0] += " --blendover";
			}
			if (!this.material_merge.Checked) {
				s[0] += " --nomergesurface";
			}
			if (!this.texture_merge.Checked) {
				s[0] += " --nomergetexture";
			}
			s[0] += " --texmaxdim " + this.texture_max_size.Value;
			if (this.texture_compressed.Checked) {
				s[0] += " --compresstextures";
			}
			if (this.texture_linear.Checked) {
				s[0] += " --texlinear";
			}
			if (this.texture_perspective.Checked) {
				s[0] += " --texpers";
			}
			if (this.texture_replace.Checked) {
				s[0] += " --texreplace";
			}
			// Turns the percentage into a fraction, so 50 becomes 0.5.
			s[0] += " --interpolate " + ((double) this.animation_interpolation.Value / 100);
			s[0] = " " + s[0] + " ";
			return s;
		}

		/// <summary>
		/// Each Enter handler selects the whole field, so typing replaces the old value.
		/// </summary>
		private void version_Enter(object sender, EventArgs e) {
			this.version.Select(0, this.version.Text.Length);
		}
		private void scene_near_Enter(object sender, EventArgs e) {
			this.scene_near.Select(0, this.scene_near.Text.Length);
		}
		private void scene_far_Enter(object sender, EventArgs e) {
			this.scene_far.Select(0, this.scene_far.Text.Length);
		}
		private void texture_max_size_Enter(object sender, EventArgs e) {
			this.texture_max_size.Select(0, this.texture_max_size.Text.Length);
		}
		private void animation_interpolation_Enter(object sender, EventArgs e) {
			this.animation_interpolation.Select(0, this.animation_interpolation.Text.Length);
		}
	}
}
