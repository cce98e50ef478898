/*
 * Shows a database's runs as a TreeView grouped by year, month and day-time leaf, and keeps the
 * tree's selection in step with the program's active run. New runs pass through UpdateTree and
 * GetOrAddNode, which reuse folder nodes by their text. Each leaf holds its Run in Tag, and
 * GetNode and GetRun use that to map between nodes and runs. Selecting a leaf sets the active run,
 * and OnRunChanged expands and selects that run's node.
 */
using RunAnalyzer.Data;
using RunAnalyzer.Models;
using RunAnalyzer.Properties;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Controls;
using Core.Extensions;

namespace RunAnalyzer.Controls
{
    public class RunTree : DataDrivenControlBase
    {
        private System.ComponentModel.IContainer components;
        private TreeView _tree;

        public RunTree()
        {
            InitializeComponent();

            // The image list, the expand and select handlers and the tooltip are set up only when
            // Core.Constants.IsRunMode is true.
            if (Core.Constants.IsRunMode)
            {
                // Image indices follow the order of adding: 0 is a closed folder, 1 is an open
                // folder, and 2 to 4 are the data-source icons that GetOrAddNode picks.
                var images = new ImageList {ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16)};

                images.Images.Add(Resources.FolderClosed);
                images.Images.Add(Resources.FolderOpen);
                images.Images.Add(Resources.Fitbit16);
                images.Images.Add(Resources.Garmin16);
                images.Images.Add(Resources.ASICS16);

                _tree.ImageList = images;
                _tree.AfterExpand += (s, e) => e.Node.ImageIndex = 1;
                _tree.AfterCollapse += (s, e) => e.Node.ImageIndex = 0;

                // Selecting a year or month node does nothing, because those nodes carry no Tag.
                _tree.AfterSelect += (s, e) =>
                {
                    var run = GetRun(_tree.SelectedNode);

                    if (run != null)
                        Program.SetActiveRun(run);
                };

                ToolTip = new ToolTipController(_tree, "Run Information");
            }
        }

        private void Clear() => _tree.Nodes.Clear();

        /// <summary>
        /// Searches depth-first for the node whose Tag is this run. The callback returns true while
        /// nothing is found, so the search stops at the first match and returns null if there is
        /// none.
        /// </summary>
        private TreeNode GetNode(Run run, TreeNodeCollection nodes)
        {
            TreeNode result = null;

            nodes.Enum(n =>
            {
                var node = (TreeNode)n;

                if (node.Tag == run)
                    result = node;
                else result = GetNode(run, node.Nodes);

                return result == null;
            });

            return result;
        }

        private TreeNode GetNode(Run run) => GetNode(run, _tree.Nodes);

        private Run GetRun(TreeNode node)
        {
            Run result = null;
            if (node != null && node.Tag != null)
                result = (Run)node.Tag;

            return result;
        }

        private void HandleTreeMouseMove(object sender, MouseEventArgs e)
        {
            var run = GetRun(_tree.GetNodeAt(e.Location));

            if (run != null)
                ToolTip.Show(run.ToToolTipText());
            else ToolTip.Hide();
        }

        protected override void OnDatabaseChanged() => Clear();

        /// <summary>
        /// Opens every ancestor of the run's leaf so that the selected node can be seen.
        /// </summary>
        protected override void OnRunChanged()
        {
            if (Run != null)
            {
                var node = GetNode(Run);

                for (var parent = node.Parent; parent != null; parent = parent.Parent)
                    parent.Expand();

                _tree.SelectedNode = node;
            }
        }

        protected override void OnRunsAdded(IEnumerable<Run> added) =>
            UpdateTree(() =>
                {
                    var nodes = _tree.Nodes;
                    var sortRuns = false;

                    // A null list means a full reload from the database in enumeration order. A
                    // given list turns on sorted insertion of the new leaves.
                    if (added == null)
                        Database.EnumRuns(HandleRun);
                    else
                    {
                        sortRuns = true;
                        added.Enum(HandleRun);
                    }

                    // For a run, a node with the same text counts as a match only if its icon
                    // index is also the same. Two runs at the same time from different sources
                    // therefore get separate leaves.
                    TreeNode GetOrAddNode(TreeNodeCollection parent, string name, Run run = null)
                    {
                        TreeNode result = null;
                        var imageIndex = 0;

                        if (run != null)
                        {
                            switch (run.DataSourceID)
                            {
                                case DataSourceIDs.Fitbit: imageIndex = 2; break;
                                case DataSourceIDs.Garmin: imageIndex = 3; break;
                                case DataSourceIDs.RunKeeper: imageIndex = 4; break;
                                default: throw new Exception($"Forgot to add tree image for {run.DataSourceID}.");
                            }
                        }

                        parent.Enum(n =>
                        {
                            var node = (TreeNode)n;

                            if (node.Text == name)
                            {
                                if (run == null || node.SelectedImageIndex == imageIndex)
                                {
                                    result = node;
                                    return false;
                                }
                            }

                            return true;
                        });

                        if (result == null)
                        {
                            result = new TreeNode(name)
                            {
                                ImageIndex = imageIndex,
                                SelectedImageIndex = imageIndex
                            };

                            // Folder nodes and unsorted leaves are appended at the end. A sorted
                            // leaf starts at index 0 and goes after the last sibling for which
                            // GetSortOrder returns zero or more. For example, if that holds for
                            // siblings 0 and 1 but not 2, the leaf goes in at index 2.
                            var insertIndex = sortRuns && run != null ? 0 : parent.Count;

                            if (run != null)
                            {
                                result.Tag = run;

                                if (sortRuns)
                                    parent.Enum((n, index) =>
                                    {
                                        if (run.GetSortOrder(GetRun((TreeNode)n)) >= 0)
                                            insertIndex = (int)index + 1;
                                    });
                            }

                            parent.Insert(insertIndex, result);
                        }

                        return result;
                    }

                    void HandleRun(Run run)
                    {
                        // Runs that already have a node anywhere in the tree are skipped, so
                        // adding the same run twice does not make a duplicate.
                        if (this.GetNode(run) == null)
                        {
                            var year = GetOrAddNode(nodes, run.StartTime.Year.ToString()).Nodes;
                            // The month folder uses the full month name in the current culture,
                            // under the year folder.
                            var month = GetOrAddNode(year, run.StartTime.ToString("MMMM")).Nodes;

                            GetOrAddNode(month, $"{run.StartTime.Day}{((uint)run.StartTime.Day).Suffix()} @ {run.StartTime.ToLongTimeString()}", run);
                        }
                    }
                });

        private ToolTipController ToolTip
        {
            get;
        }

        /// <summary>
        /// The tree is hidden while the callback runs under a wait cursor on the active form.
        /// </summary>
        private void UpdateTree(Action callback)
        {
            _tree.Visible = false;
            Program.ActiveForm.ShowWaitCursor(callback);
            _tree.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container can be null here, because InitializeComponent never assigns
            // it.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _tree = new TreeView();
            var runsPanel = new Core.Controls.GroupPanel();
            runsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // runsPanel
            // 
            runsPanel.BackColor = Color.White;
            runsPanel.CausesValidation = false;
            runsPanel.Controls.Add(_tree);
            runsPanel.Dock = DockStyle.Fill;
            runsPanel.ForeColor = Color.Black;
            runsPanel.HeaderText = "Runs";
            runsPanel.Location = new Point(0, 0);
            runsPanel.Name = "runsPanel";
            runsPanel.Size = new Size(240, 644);
            runsPanel.TabIndex = 0;
            // 
            // _tree
            // 
            _tree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tree.BackColor = Color.White;
            _tree.BorderStyle = BorderStyle.None;
            _tree.CausesValidation = false;
            _tree.ForeColor = Color.Black;
            _tree.HideSelection = false;
            _tree.Location = new Point(0, 25);
            _tree.Margin = new Padding(0);
            _tree.Name = "_tree";
            _tree.Size = new Size(240, 620);
            _tree.TabIndex = 0;
            _tree.MouseMove += HandleTreeMouseMove;
            // 
            // RunTree
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(runsPanel);
            Name = "RunTree";
            Size = new Size(240, 644);
            runsPanel.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
