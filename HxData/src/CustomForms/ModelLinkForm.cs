/*
 * Loads every row of a database view into an editable grid and writes changed rows back to the
 * view. The grid has one read-only F_ID column and a 0/1 check-box column for each other field.
 * The constructor builds the adapter and calls FillSet, which loads and binds the data, builds an
 * UPDATE keyed on F_ID and creates the grid columns. Save pushes pending edits to the database and
 * Cancel rejects them; OK saves and closes, Apply only saves, and Cancel discards and closes. The
 * Show*Button properties toggle each button and hide the button strip when all three are off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace CustomForms
{
    /// <summary>
    /// 连接范围分析表单
    /// </summary>
    public class ModelLinkForm : PersistStateForm
    {
        /// <summary>
        /// 数据源
        /// </summary>
        private SqlDataAdapter dataAdapter;

        /// <summary>
        /// Created over dataAdapter in the constructor; the UPDATE that Save runs is the one
        /// FillSet assigns to the adapter itself.
        /// </summary>
        private SqlCommandBuilder commandBuilder;

        /// <summary>
        /// 数据绑定源
        /// </summary>
        private BindingSource bindingSourceValve;

        /// <summary>
        /// 数据集
        /// </summary>
        private DataSet dataSet;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.DataGridView dataGridViewRange;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;

        /// <summary>
        /// Back the Show*Button properties; all start true, matching the constructor, which makes
        /// buttonOK and buttonCancel the Accept and Cancel buttons.
        /// </summary>
        private bool showOKButton = true;
        private bool showCancelButton = true;
        private bool showApplyButton = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewName">数据视图名</param>
        /// <param name="connectionString">数据库连接字符串</param>
        public ModelLinkForm(string viewName, string connectionString)
        {

            InitializeComponent();

            // The view name is used three ways: as the window title, as the DataTable name, and as
            // the object updated in FillSet.
            Text = viewName;
            
            bindingSourceValve = new BindingSource();
            dataSet = new DataSet();
            // viewName is formatted straight into the query text, so it must be a usable view
            // name; FillSet formats it into the UPDATE in the same way.
            dataAdapter = new SqlDataAdapter(
                    string.Format(@"select * from {0}", viewName),
                    connectionString);

            commandBuilder = new SqlCommandBuilder(dataAdapter);
            // Must run after the adapter, data set and binding source exist, because FillSet
            // fills, binds and builds commands through them.
            FillSet(viewName);

            // Rows can be edited but not added or deleted, so the only changes Save has to look
            // for are modified rows.
            dataGridViewRange.AllowUserToAddRows = false;
            dataGridViewRange.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGridViewRange.ReadOnly = false;
            dataGridViewRange.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            dataGridViewRange.AllowUserToDeleteRows = false;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }
        #region 内部方法

        /// <summary>
        /// dataMember names both the DataTable filled here and the table or view that the generated
        /// UPDATE targets.
        /// </summary>
        private void FillSet(string dataMember)
        {
            //从数据库中获取数据，包括结构和数据
            dataAdapter.Fill(dataSet, dataMember);
            // Maps the adapter's default source table name to dataMember, so that Update(dataSet)
            // in Save writes the rows of this named table.
            dataAdapter.TableMappings.Add(SqlDataAdapter.DefaultSourceTableName, dataMember);
            //数据绑定
            bindingSourceValve.DataSource = dataSet;
            bindingSourceValve.DataMember = dataMember;

            DataTable table = dataSet.Tables[dataMember];
            // fieldCount includes F_ID, and the parameter array is sized for every other column,
            // one slot per non-key field.
            int fieldCount = table.Columns.Count;

            //定义数据修改参数数组
            SqlParameter[] sqlParams = new SqlParameter[fieldCount - 1];
            string fieldName;       //更新字段名
            int index = 0;

            string sqlUpdateString = string.Empty;
            string strFlag = string.Empty;
            for (int fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
            {
                fieldName = table.Columns[fieldIndex].ColumnName;
                // The comparison ignores case, so a column named f_id or F_Id is also treated as
                // the key and left out of the SET list.
                if (fieldName.ToUpper() != @"F_ID")
                {
                    // Example: with columns F_ID, A_B and C, this builds "[A_B] = @AB" and then
                    // "[A_B] = @AB,[C] = @C". A ']' in a column name is doubled, and underscores
                    // are dropped only from the parameter name.
                    sqlUpdateString = string.Format("{0}{1}[{2}] = @{3}", sqlUpdateString, strFlag, fieldName.Replace("]", "]]"),
                        fieldName.Replace(@"_", string.Empty));

                    // Each SET value is bound as a 4-byte Int taken from the row's Current
                    // version, which is the edited 0/1 value held by the check-box column.
                    sqlParams[index] = new SqlParameter(@"@" + fieldName.Replace(@"_", string.Empty), SqlDbType.Int,
                            4, ParameterDirection.Input, 0,0, fieldName, DataRowVersion.Current, false, null, "", "", "");

                    // The separator stays empty until the first assignment is written, so the SET
                    // list has no leading comma.
                    strFlag = @",";

                    index++;
                }
            }//end for

            // Reuses the select command's connection. The WHERE clause limits each UPDATE to the
            // single row with that F_ID.
            dataAdapter.UpdateCommand = new SqlCommand(string.Format(@"update {0} set {1} where [F_ID] = @F_ID",
                dataMember, sqlUpdateString), dataAdapter.SelectCommand.Connection);

            //添加修改参数
            dataAdapter.UpdateCommand.Parameters.AddRange(sqlParams);

            // F_ID is read from the Original row version as NChar(32), so the row is found by the
            // key it had when it was loaded.
            dataAdapter.UpdateCommand.Parameters.Add(new SqlParameter(@"@F_ID", SqlDbType.NChar, 32,
                ParameterDirection.Input, 0, 0, @"F_ID", DataRowVersion.Original, false, null, "", "", ""));

            //添加编号列
            dataGridViewRange.AutoGenerateColumns = false;
            // AutoGenerateColumns is off, so only the columns added here are shown: F_ID first and
            // read-only, then one check box per other field.
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = @"ID";
            column.Name = @"F_ID";
            column.DataPropertyName = @"F_ID";
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            column.ReadOnly = true;
            dataGridViewRange.Columns.Add(column);

            //其余字段设置为check box 列
            for (index = 0; index < fieldCount; index++)
            {
                fieldName = table.Columns[index].ColumnName;
                if (fieldName.ToUpper() != @"F_ID")
                {
                    // Check state is mapped to 0 for false and 1 for true with no indeterminate
                    // state, matching the Int update parameters.
                    DataGridViewCheckBoxColumn checkColumn = new DataGridViewCheckBoxColumn();
                    checkColumn.HeaderText = fieldName;
                    checkColumn.Name = fieldName;
                    checkColumn.DataPropertyName = fieldName;
                    checkColumn.ThreeState = false;
                    checkColumn.FalseValue = 0;
                    checkColumn.TrueValue = 1;

                    checkColumn.Width = 100;
                    checkColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    checkColumn.SortMode = DataGridViewColumnSortMode.Automatic;

                    dataGridViewRange.Columns.Add(checkColumn);
                }//end if
            }//end for

            // Binding is set only after the columns exist, so each column's DataPropertyName links
            // it to its DataTable column.
            dataGridViewRange.DataSource = bindingSourceValve;
        }//end void FillSet(string)
        /// <summary>
        /// 保存数据的方法
        /// </summary>
        private void Save()
        {
            // Commits the pending cell and row edit so the current row is included.
            dataGridViewRange.EndEdit();
            bindingSourceValve.EndEdit();
            // Only Modified rows are checked, because the grid settings in the constructor allow
            // no added or deleted rows.
            bool dataChanged = dataSet.HasChanges(DataRowState.Modified);

            if (dataChanged)
            {
                // Runs UpdateCommand once for each modified row. If it throws, AcceptChanges is
                // skipped and the edits stay pending.
                dataAdapter.Update(dataSet);
                // Once changes are accepted, a later Cancel can only roll back edits made after
                // this save.
                dataSet.AcceptChanges();
            }//end if
        }//emd void Save()
        /// <summary>
        /// 取消数据
        /// </summary>
        private void Cancel()
        {
            // Restores every row to the values it had at load or at the last successful save.
            dataSet.RejectChanges();
        }//end void Cancel()
        /// <summary>
        /// 刷新操作按钮没有按钮时隐藏操作按钮部分
        /// </summary>
        private void RefreshButtons()
        {
            // The button strip stays visible while any one of the three buttons is shown.
            flowLayoutPanel.Visible = ShowApplyButton ||
                ShowCancelButton || ShowOKButton;
        }

        #endregion


        #region 事件处理

        /// <summary>
        /// 窗体关闭前确定事件
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">参数</param>
        private void buttonOK_Click(Object sender, EventArgs e)
        {
            // Close is reached only if Save returns without throwing.
            Save();
            Close();
        }

        /// <summary>
        /// 关闭窗体事件
        /// </summary>
        /// <param name="sender">数据窗体</param>
        /// <param name="e">参数</param>
        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            Cancel();
            Close();
        }

        /// <summary>
        /// apply按钮事件
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">参数</param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Saves but keeps the form open for more editing.
            Save();
        }


        #endregion

        #region 公共属性

        /// <summary>
        /// 设置或读取aply按钮状态
        /// </summary>
        [DefaultValue(true)]
        public bool ShowApplyButton
        {
            get { return showApplyButton; }
            set 
            { 
                showApplyButton = value;
                // RefreshButtons must run after the flag is stored, because it reads all three
                // flags.
                buttonApply.Visible = showApplyButton;
                RefreshButtons();
            }
        }

        /// <summary>
        /// 设置或读取取消按钮状态
        /// </summary>
        [DefaultValue(true)]
        public bool ShowCancelButton
        {
            get { return showCancelButton; }
            set 
            { 
                showCancelButton = value;
                buttonCancel.Visible = showCancelButton;
                if (showCancelButton)
                {
                    CancelButton = buttonCancel;
                } 
                else
                {
                    // Clearing CancelButton stops the Esc key from triggering the hidden button's
                    // discard-and-close action.
                    CancelButton = null;
                }
                RefreshButtons();
            }
        }

        /// <summary>
        /// 设置或读取确定按钮状态
        /// </summary>
        [DefaultValue(true)]
        public bool ShowOKButton
        {
            get { return showOKButton; }
            set
            {
                showOKButton = value;
                buttonOK.Visible = showOKButton;
                if (showOKButton)
                {
                    AcceptButton = buttonOK;
                }
                else
                {
                    // Clearing AcceptButton stops the Enter key from triggering the hidden
                    // button's save-and-close action.
                    AcceptButton = null;
                }
                RefreshButtons();
            }
        }


        /// <summary>
        /// 设置数据可编辑状态
        /// </summary>
        [DefaultValue(false)]
        public bool DataGridViewReadOnly
        {
            // Toggles the whole grid; the F_ID column is set read-only on its own and stays
            // read-only either way.
            get { return dataGridViewRange.ReadOnly; }
            set { dataGridViewRange.ReadOnly = value; }
        }


        /// <summary>
        /// 设置数据视图表格选择模式
        /// </summary>
        [DefaultValue(DataGridViewSelectionMode.RowHeaderSelect)]
        public DataGridViewSelectionMode DataGridViewSelectionMode
        {
            get { return dataGridViewRange.SelectionMode; }
            set { dataGridViewRange.SelectionMode = value; }
        }

        /// <summary>
        /// 设置或读取表格列宽调整模式
        /// </summary>
        [DefaultValue(DataGridViewAutoSizeColumnMode.None)]
        public DataGridViewAutoSizeColumnsMode DataGridViewAutoSizeColumnsMode
        {
            get { return dataGridViewRange.AutoSizeColumnsMode; }
            set { dataGridViewRange.AutoSizeColumnsMode = value; }
        }

        #endregion

        #region 释放使用的资源
        /// <summary>
        /// 释放使用中的资源
        /// </summary>
        /// <param name="disposing">释放标记</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 窗体初始化
        /// <summary>
        /// 窗体初始化修改
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dataGridViewRange = new System.Windows.Forms.DataGridView();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRange)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(449, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = @"退出";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // dataGridViewRange
            // 
            this.dataGridViewRange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewRange.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewRange.Name = @"dataGridViewRange";
            this.dataGridViewRange.Size = new System.Drawing.Size(608, 386);
            this.dataGridViewRange.TabIndex = 1;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(530, 8);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 0;
            this.buttonApply.Text = @"保存";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(368, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = @"确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.buttonApply);
            this.flowLayoutPanel.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel.Controls.Add(this.buttonOK);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 386);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.flowLayoutPanel.Size = new System.Drawing.Size(608, 39);
            this.flowLayoutPanel.TabIndex = 3;
            // 
            // ModelLinkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 425);
            this.Controls.Add(this.dataGridViewRange);
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "ModelLinkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ValveProperties";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRange)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
