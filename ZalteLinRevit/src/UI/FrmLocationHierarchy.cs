/*
 * Shows, in a borderless dialog, a tree of levels with their rooms, areas and sub-areas, each
 * coloured by whether it would be added, edited, removed or left unchanged against a stored
 * Hierarchy. The constructor first sets a Status on every item. It uses CompareHierarchy, which
 * matches sheet items to stored children by IfcGuid and appends Removed placeholders for stored
 * items the sheet lacks, or MakeAllNew when nothing is stored. Only then does it build nodes,
 * because GetColor reads each Status. CreateParams and WndProc share m_aeroEnabled to pick a class
 * drop shadow or a DWM frame shadow, and client-area hits are turned into caption hits so the
 * window can be dragged.
 */
using IxraTor;
using IxraTor.Classes;
using IxraTor.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalteLinRevit.UI
{
    public class FrmLocationHierarchy : Form
    {
        #region Variable Declaration

        /// <summary>
        /// Win32 class style, message and hit-test codes read by CreateParams and WndProc.
        /// </summary>
        private const Int32 CS_DROPSHADOW = 131072;
        private const Int32 WM_NCPAINT = 133;
        private const Int32 WM_ACTIVATEAPP = 28;
        private const Int32 WM_NCHITTEST = 132;
        private const Int32 HTCLIENT = 1;
        private const Int32 HTCAPTION = 2;

        /// <summary>
        /// Starts false in the constructor and is overwritten by CreateParams each time the window
        /// handle is created; WndProc reads it on every WM_NCPAINT.
        /// </summary>
        private Boolean m_aeroEnabled;

        /// <summary>
        /// Passed by reference to DwmExtendFrameIntoClientArea, so the four ints must keep this
        /// order and type.
        /// </summary>
        public struct MARGINS  { 
            
            public int leftWidth; 
            public int rightWidth; 
            public int topHeight; 
            public int bottomHeight; 
       } 

        #endregion Variable Declaration

        #region Constructor

        /// <summary>
        /// Builds one top-level node per level, with optional "Rooms" and "Areas" group nodes
        /// beneath it. The statuses must be settled before any node is created, because each node's
        /// colour is taken from its item's Status at creation time and is not updated afterwards.
        /// </summary>
        public FrmLocationHierarchy(List<LevelInfo> sheetLevelInfos, Hierarchy hierarchy)
        {
            // Must run first so that trvHierarchy exists before nodes are added to it.
            this.InitializeComponent();
            this.m_aeroEnabled = false;
                        
            // With no sheet levels the tree stays empty, even when a stored hierarchy exists.
            if (sheetLevelInfos.Count() > 0)
            {
                // Without stored children there is nothing to compare against, so every level,
                // room, area and sub-area is marked Added.
                if (hierarchy != null && hierarchy.Children != null)
                {
                    // Returns the same list it was given, now with statuses set and with Removed
                    // levels appended at the end, so those levels appear after all sheet levels in
                    // the tree.
                    sheetLevelInfos =  this.CompareHierarchy(sheetLevelInfos, hierarchy); 
                }
                else
                {
                    // Also returns the same list instance; no entries are added, only statuses are
                    // changed.
                    sheetLevelInfos =   this.MakeAllNew(sheetLevelInfos);
                }

                // Nodes are added in list order. A level with neither rooms nor areas still gets a
                // node, but with no children.
                foreach (LevelInfo sheetLevelInfo in sheetLevelInfos)
                {
                    // Filled only with the group nodes that have content, so an empty Rooms or
                    // Areas list produces no empty group.
                    List<TreeNode> childNodes = new List<TreeNode>();
                                                            
                    if (sheetLevelInfo.Rooms != null && sheetLevelInfo.Rooms.Count()>0)
                    {                        
                        // The assignment inside the constructor call also sets the form's Name
                        // property; the node text is the assigned value.
                        TreeNode roomNode = new TreeNode(Name = "Rooms") { Tag = "Rooms" };

                        // Group nodes take their level's colour, not a colour of their own.
                        roomNode.ForeColor = GetColor(sheetLevelInfo.Status);

                        foreach (Room room in sheetLevelInfo.Rooms)
                        {
                            // Item nodes carry the Room or Area object in Tag while group nodes
                            // carry a string, so any code that reads Tag has to tell the two
                            // apart.
                            TreeNode subNode = new TreeNode(Name = room.RoomName) { Tag = room };

                            subNode.ForeColor = GetColor(room.Status);
                            roomNode.Nodes.Add(subNode);
                        }

                        childNodes.Add(roomNode);
                    }

                    if (sheetLevelInfo.Areas != null && sheetLevelInfo.Areas.Count() > 0)
                    {
                        TreeNode areaNode = new TreeNode(Name = "Areas") { Tag = "Areas" };
                        areaNode.ForeColor = GetColor(sheetLevelInfo.Status);

                        foreach (Area area in sheetLevelInfo.Areas)
                        {
                            TreeNode subNode = new TreeNode(Name = area.AreaName) { Tag = area };
                            subNode.ForeColor = GetColor(area.Status);
                            // Only one level of sub-areas is rendered. Children of a sub-area are
                            // never turned into nodes.
                            area.Children?.ForEach(subArea => subNode.Nodes.Add(new TreeNode(subArea.AreaName) { Tag = subArea, ForeColor = GetColor(subArea.Status) }));
                            areaNode.Nodes.Add(subNode);                            
                        }

                        childNodes.Add(areaNode);
                    }

                    // Sub-areas are shown under their area.
                    TreeNode levelNode = new TreeNode(sheetLevelInfo.LevelName, childNodes.ToArray()) { Tag = sheetLevelInfo };
                    // Colour comes from the level's own Status. A matched level whose name is
                    // unchanged keeps whatever Status it already had.
                    levelNode.ForeColor = GetColor(sheetLevelInfo.Status);

                    this.trvHierarchy.Nodes.Add(levelNode);
                }
            }            
        }

        #endregion  Constructor

        #region Methods

        /// <summary>
        /// Maps a status to its tree colour; these hex values match the RGB back colours of the
        /// legend buttons, so both must be changed together. Any other status shows as black, the
        /// "No Change" colour.
        /// </summary>
        private Color GetColor(NodeStatus nodeStatus)
        {
            // For example, an item marked Edited by CompareHierarchy gets the yellow value, and an
            // item whose status was never set by either comparison path falls through to black.
            if (nodeStatus == NodeStatus.Added)
            {
                return ColorTranslator.FromHtml("#27A726");
            }
            else if (nodeStatus == NodeStatus.Edited)
            {
                return ColorTranslator.FromHtml("#EDB41F");
            }
            else if (nodeStatus == NodeStatus.Removed)
            {
                return ColorTranslator.FromHtml("#D53535");
            }                        

            return Color.Black;
        }

        /// <summary>
        /// Mutates the given LevelInfo objects and list in place and returns the same list.
        /// Example: stored level guid A named "L1" has room R1 "Office"; the sheet has level A
        /// named "Level 1" with rooms R1 "office " and R2. The level becomes Edited, R1 keeps its
        /// status because the names differ only in case and spaces, and R2 becomes Added.
        /// </summary>
        private List<LevelInfo> CompareHierarchy(List<LevelInfo> sheetLevelInfos, Hierarchy hierarchy)
        {
            // Each sheet level is classified before any Removed entries are appended, so the
            // appended placeholders are never themselves compared.
            foreach (LevelInfo levelInfo in sheetLevelInfos)
            {
                
                // A level matches a stored child only by trimmed IfcGuid and a category of
                // "level", compared case-insensitively; the name is checked afterwards so a
                // renamed level is marked Edited rather than Added.
                Hierarchy levelNode = hierarchy.Children.Where(x => x.IfcGuid.Trim() == levelInfo.IfcGuid.Trim() && x.Category.ToLower().Trim() == "level").FirstOrDefault();
                
                // When several stored children share a GUID, FirstOrDefault makes the first one
                // win; the same holds for rooms, areas and sub-areas below.
                if (levelNode == null)
                {
                    levelInfo.Status = NodeStatus.Added;

                    // An unmatched level's rooms, areas and sub-areas are marked Added.
                    if (levelInfo.Rooms != null && levelInfo.Rooms.Count() > 0)
                    {
                        levelInfo.Rooms.ForEach(x => x.Status = NodeStatus.Added);
                    }
                    levelInfo.Areas?.ForEach(x => { x.Status = NodeStatus.Added; x.Children?.ForEach(c => c.Status = NodeStatus.Added); });
                }

                else
                {
                    // Names are compared lowercased and trimmed, so a change in case or
                    // surrounding spaces alone leaves the status unchanged.
                    if (levelNode.Text.ToLower().Trim() != levelInfo.LevelName.ToLower().Trim())
                    {
                        levelInfo.Status = NodeStatus.Edited;
                    }

                    // Stored rooms are limited to this level's children, so a room that moved to
                    // another level counts as Added here and Removed under its old level.
                    List<Hierarchy> rooms = levelNode.Children.Where(x => x.Category.ToLower().Trim() == "room").ToList();

                    // This loop and the areas loop below assume Rooms and Areas are not null once
                    // the level has a stored match.
                    foreach (Room room in levelInfo.Rooms)
                    {
                        // Rooms are matched by GUID alone. A changed name only makes the room
                        // Edited, never Added.
                        Hierarchy roomNode = rooms.Where(x => x.IfcGuid.Trim() == room.IfcGuid.Trim()).FirstOrDefault();

                        if(roomNode==null)
                        {
                            room.Status = NodeStatus.Added;
                        }

                        else if(roomNode.Text.ToLower().Trim() != room.RoomName.ToLower().Trim())
                        {
                            room.Status = NodeStatus.Edited;
                        }
                    }

                    // Area lookups follow the same GUID-then-name rule as rooms, scoped to this
                    // level's "area" children.
                    List<Hierarchy> areas = levelNode.Children.Where(x => x.Category.ToLower().Trim() == "area").ToList();

                    foreach (Area area in levelInfo.Areas)
                    {
                        Hierarchy areaNode = areas.Where(x => x.IfcGuid.Trim() == area.IfcGuid.Trim()).FirstOrDefault();

                        if(areaNode==null)
                        {
                            area.Status = NodeStatus.Added;
                        }
                        else if(areaNode.Text.ToLower().Trim() != area.AreaName.ToLower().Trim())
                        {
                            area.Status = NodeStatus.Edited;
                        }


                        // Sub-areas are only compared when the parent area matched a stored node;
                        // under an unmatched area they keep their current status.
                        if(area.Children != null && areaNode != null && areaNode.Children!=null)
                        {
                            foreach(Area subArea in area.Children)
                            {
                                // Sub-areas are looked up among all children of the stored area,
                                // with no category filter, unlike the Removed pass below.
                                Hierarchy subAreaNode = areaNode.Children.Where(x => x.IfcGuid.Trim() == subArea.IfcGuid.Trim()).FirstOrDefault();

                                if (subAreaNode == null)
                                {
                                    subArea.Status = NodeStatus.Added;
                                }

                                else if (subAreaNode.Text.ToLower().Trim() != subArea.AreaName.ToLower().Trim())
                                {
                                    subArea.Status = NodeStatus.Edited;
                                }
                            }
                        }
                    }

                    // Stored rooms with no matching sheet room are appended as Removed entries so
                    // the tree can still show them; they carry only the stored id and name, with
                    // no IfcGuid.
                    rooms.ForEach(x =>
                    {
                        // Sheet rooms without an IfcGuid are skipped here, so they never count as
                        // a match for a stored room.
                        if(levelInfo.Rooms.Where(y => y.IfcGuid!=null && y.IfcGuid.Trim() == x.IfcGuid.Trim()).Count()==0)
                        {
                            // Convert.ToInt64 turns the stored Id into RoomId; an Id that cannot
                            // be converted throws here and aborts the whole comparison.
                            levelInfo.Rooms.Add(new Room() { RoomId = Convert.ToInt64(x.Id), RoomName = x.Text, Status = NodeStatus.Removed });
                        }
                    });

                    // Stored areas missing from the sheet are appended as Removed together with
                    // their stored sub-areas; areas that do exist instead get any missing stored
                    // sub-areas appended as Removed. Other stored children are elements, not
                    // sub-areas.
                    areas.ForEach(x =>
                    {
                        if (levelInfo.Areas.Where(y => y.IfcGuid != null && y.IfcGuid.Trim() == x.IfcGuid.Trim()).Count() == 0)
                        {
                            // The Removed area is built from the stored node's Id and Text only.
                            // Its sub-areas come from stored children whose category is "area".
                            Area area = new Area() { AreaId = Convert.ToInt64(x.Id), AreaName = x.Text, Status = NodeStatus.Removed };

                            if (x.Children != null)
                            {
                                area.Children = new List<Area>();

                                x.Children.Where(z => z.Category.ToLower().Trim() == "area").ToList().ForEach(z =>
                                {
                                    area.Children.Add(new Area() { AreaId = Convert.ToInt64(z.Id), AreaName = z.Text, Status = NodeStatus.Removed });
                                });
                            }

                            // Appending to levelInfo.Areas inside areas.ForEach is allowed because
                            // the loop enumerates the stored list, not the sheet list.
                            levelInfo.Areas.Add(area);
                        }
                        else
                        {
                            // This lookup repeats the test above that found a match, so parentArea
                            // is not null here.
                            Area parentArea = levelInfo.Areas.Where(y => y.IfcGuid != null && y.IfcGuid.Trim() == x.IfcGuid.Trim()).FirstOrDefault();

                            if(x.Children != null)
                            {
                                if(parentArea.Children == null)
                                {
                                    parentArea.Children = new List<Area>();
                                }

                                x.Children.Where(z => z.Category.ToLower().Trim() == "area").ToList().ForEach(z =>
                                {
                                    // A stored sub-area is added only once per parent. An already
                                    // present entry with the same GUID, including one from the
                                    // sheet, suppresses it.
                                    if (parentArea.Children.Where(y => y.IfcGuid != null && y.IfcGuid.Trim() == z.IfcGuid.Trim()).Count() == 0)
                                    {
                                        parentArea.Children.Add(new Area() { AreaId = Convert.ToInt64(z.Id), AreaName = z.Text, Status = NodeStatus.Removed });
                                    }
                                });
                            }
                        }
                    });
                }                
            }

            // A stored level counts as remaining only if no sheet level has the same trimmed
            // IfcGuid; stored children that are not levels never count.
            List<Hierarchy> remainingLevels = hierarchy.Children.Where(x => x.Category.ToLower().Trim () == "level" && sheetLevelInfos.Where(y => y.IfcGuid!=null && y.IfcGuid.Trim() == x.IfcGuid.Trim()).Count() == 0).ToList();

            if (remainingLevels != null) {
                // Each removed level is built here with its stored rooms and areas and added to
                // sheetLevelInfos, so it reaches the tree.
                foreach (Hierarchy level in remainingLevels)
                {
                    // A removed level's Id is converted with Convert.ToInt32, while room and area
                    // Ids use Convert.ToInt64, so level Ids must fit in 32 bits. Its areas are
                    // added without sub-areas.
                    LevelInfo levelInfo = new LevelInfo()
                    {
                        LevelId = Convert.ToInt32(level.Id),
                        LevelName = level.Text,
                        Rooms = new List<Room>(),
                        Areas = new List<Area>(),
                        Status = NodeStatus.Removed
                    };
                    // Appended to the caller's list, which the constructor then iterates to build
                    // the tree.
                    sheetLevelInfos.Add(levelInfo);

                    foreach (Hierarchy room in level.Children.Where(x => x.Category.ToLower().Trim() == "room"))
                    {
                        // Only direct children with category "room" or "area" are copied; other
                        // stored children of the level are ignored.
                        levelInfo.Rooms.Add(new Room() { RoomId = Convert.ToInt64(room.Id), RoomName = room.Text, Status = NodeStatus.Removed });
                    }

                    foreach (Hierarchy area in level.Children.Where(x => x.Category.ToLower().Trim() == "area"))
                    {
                        levelInfo.Areas.Add(new Area() { AreaId = Convert.ToInt64(area.Id), AreaName = area.Text, Status = NodeStatus.Removed });
                    }
                }
            }

            // Returning the input list lets the caller keep the same assignment shape as with
            // MakeAllNew.
            return sheetLevelInfos;
        }

        /// <summary>
        /// Marks every level, room, area and first-level sub-area as Added; null or empty lists are
        /// left untouched.
        /// </summary>
        private List<LevelInfo> MakeAllNew(List<LevelInfo> sheetLevelInfos)
        {
            // Nested sub-areas below the first level keep their existing status because only
            // area.Children is visited.
            sheetLevelInfos.ForEach(level =>
            {
                if (level.Areas != null && level.Areas.Count() > 0)
                {
                    level.Areas.ForEach(area =>
                    {
                        if (area.Children != null && area.Children.Count() > 0)
                        {
                            area.Children.ForEach(subArea =>
                            {
                                subArea.Status = NodeStatus.Added;
                            });
                        }

                        area.Status = NodeStatus.Added;
                    });
                }

                if (level.Rooms != null && level.Rooms.Count() > 0)
                {
                    level.Rooms.ForEach(room =>
                    {
                        room.Status = NodeStatus.Added;
                    });
                }

                // Set unconditionally, so a level with no rooms or areas is still shown as Added.
                level.Status = NodeStatus.Added;
            });

            return sheetLevelInfos;
        }

#pragma warning disable IDE0060
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]

        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect, // x-coordinate of upper-left corner
            int nTopRect, // y-coordinate of upper-left corner
            int nRightRect, // x-coordinate of lower-right corner
            int nBottomRect, // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEllipse // height of ellipse

        );
#pragma warning restore IDE0060

        /// <summary>
        /// Read when the window handle is created, so the composition check also refreshes
        /// m_aeroEnabled before WndProc uses it. The class drop shadow is added only when desktop
        /// composition is off.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // Refreshed here, rather than once, so the value matches the composition state at
                // the moment the handle is created.
                this.m_aeroEnabled = this.CheckAeroEnabled();

                CreateParams createParams = base.CreateParams;

                if (!this.m_aeroEnabled)
                {
                    // OR-ing keeps every class style the base form already set and only adds the
                    // shadow bit.
                    createParams.ClassStyle |= CS_DROPSHADOW;
                }

                return createParams;
            }
        }

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        private Boolean CheckAeroEnabled()
        {
            // DWM composition exists only from major version 6 on; earlier systems report it as
            // off without calling into dwmapi.dll.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                Int32 enabled = 0;

                // The HRESULT is ignored. If the call fails, enabled stays 0 and the form falls
                // back to the class drop shadow.
                DwmIsCompositionEnabled(ref enabled);

                // Only exactly 1 counts as enabled; any other value is treated as off.
                return enabled == 1;
            }

            return false;
        }

        /// <summary>
        /// Extra handling covers WM_NCPAINT before the base call and WM_NCHITTEST after it. All
        /// messages still reach base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // With composition on, the borderless form gets a shadow by enabling non-client
                // rendering and extending the frame one pixel into the client area on each side.
                case WM_NCPAINT:
                    {
                        if (this.m_aeroEnabled)
                        {
                            Int32 val = 2;
                            // The last argument is the byte size of the int passed by reference.
                            DwmSetWindowAttribute(this.Handle, 2, ref val, 4);


                            // A one-pixel margin on every side is enough for DWM to draw the frame
                            // shadow around the borderless client area.
                            MARGINS margins = new MARGINS() { bottomHeight = 1, leftWidth = 1, rightWidth = 1, topHeight = 1 };
                            DwmExtendFrameIntoClientArea(this.Handle, ref margins);
                        }
                        break;
                    }

                default:
                    break;
            }


            // Called for every message, including WM_NCPAINT, so the DWM calls above add to the
            // default painting rather than replace it.
            base.WndProc(ref m);

            // Runs after the base handler so its hit-test result can be read; turning client hits
            // into caption hits lets the borderless form be dragged from any empty client area.
            if (m.Msg == WM_NCHITTEST && (int)m.Result == HTCLIENT)
            {
                m.Result = (IntPtr)HTCAPTION;
            }
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// With FormBorderStyle.None the form has no caption buttons, so this "X" button is the
        /// in-form way to close it.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion Events

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch is skipped and
            // disposal of the child controls is left to base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLocationHierarchy));
            trvHierarchy = new System.Windows.Forms.TreeView();
            btn_Close = new System.Windows.Forms.Button();
            lblTitle = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            lblRemoved = new System.Windows.Forms.Label();
            btnRemoved = new System.Windows.Forms.Button();
            lblEdited = new System.Windows.Forms.Label();
            btnEdited = new System.Windows.Forms.Button();
            lblAdded = new System.Windows.Forms.Label();
            btnAdded = new System.Windows.Forms.Button();
            lblNone = new System.Windows.Forms.Label();
            btnNone = new System.Windows.Forms.Button();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // trvHierarchy
            // 
            trvHierarchy.BorderStyle = System.Windows.Forms.BorderStyle.None;
            trvHierarchy.Dock = System.Windows.Forms.DockStyle.Fill;
            trvHierarchy.Font = new System.Drawing.Font("Arial Narrow", 10F);
            trvHierarchy.FullRowSelect = true;
            trvHierarchy.Location = new System.Drawing.Point(10, 70);
            trvHierarchy.Margin = new System.Windows.Forms.Padding(10);
            trvHierarchy.Name = "trvHierarchy";
            trvHierarchy.Size = new System.Drawing.Size(408, 375);
            trvHierarchy.TabIndex = 1;
            // 
            // btn_Close
            // 
            btn_Close.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btn_Close.AutoSize = true;
            btn_Close.BackColor = System.Drawing.Color.White;
            btn_Close.FlatAppearance.BorderSize = 0;
            btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btn_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            btn_Close.ForeColor = System.Drawing.SystemColors.GrayText;
            btn_Close.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            btn_Close.Location = new System.Drawing.Point(381, 4);
            btn_Close.Margin = new System.Windows.Forms.Padding(4);
            btn_Close.Name = "btn_Close";
            btn_Close.Size = new System.Drawing.Size(37, 35);
            btn_Close.TabIndex = 7;
            btn_Close.Text = "X";
            btn_Close.UseVisualStyleBackColor = false;
            btn_Close.Click += new System.EventHandler(btn_Close_Click);
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold);
            lblTitle.Location = new System.Drawing.Point(4, 10);
            lblTitle.Margin = new System.Windows.Forms.Padding(4, 10, 4, 0);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(156, 24);
            lblTitle.TabIndex = 16;
            lblTitle.Text = "Location Hierarchy";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Controls.Add(trvHierarchy, 0, 1);
            tableLayoutPanel1.Controls.Add(panel1, 0, 2);
            tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            tableLayoutPanel1.Size = new System.Drawing.Size(428, 500);
            tableLayoutPanel1.TabIndex = 17;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.Controls.Add(btn_Close, 1, 0);
            tableLayoutPanel2.Controls.Add(lblTitle, 0, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel2.Size = new System.Drawing.Size(422, 54);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Controls.Add(lblRemoved);
            panel1.Controls.Add(btnRemoved);
            panel1.Controls.Add(lblEdited);
            panel1.Controls.Add(btnEdited);
            panel1.Controls.Add(lblAdded);
            panel1.Controls.Add(btnAdded);
            panel1.Controls.Add(lblNone);
            panel1.Controls.Add(btnNone);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 458);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(422, 39);
            panel1.TabIndex = 2;
            // 
            // lblRemoved
            // 
            lblRemoved.AutoSize = true;
            lblRemoved.BackColor = System.Drawing.Color.Transparent;
            lblRemoved.Location = new System.Drawing.Point(319, 11);
            lblRemoved.Name = "lblRemoved";
            lblRemoved.Size = new System.Drawing.Size(104, 17);
            lblRemoved.TabIndex = 7;
            lblRemoved.Text = "To be removed";
            // 
            // btnRemoved
            // 
            btnRemoved.BackColor = System.Drawing.Color.FromArgb(213, 53, 53);
            btnRemoved.FlatAppearance.BorderSize = 0;
            btnRemoved.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnRemoved.Location = new System.Drawing.Point(303, 11);
            btnRemoved.Name = "btnRemoved";
            btnRemoved.Size = new System.Drawing.Size(16, 17);
            btnRemoved.TabIndex = 6;
            btnRemoved.UseVisualStyleBackColor = false;
            // 
            // lblEdited
            // 
            lblEdited.AutoSize = true;
            lblEdited.BackColor = System.Drawing.Color.Transparent;
            lblEdited.Location = new System.Drawing.Point(216, 11);
            lblEdited.Name = "lblEdited";
            lblEdited.Size = new System.Drawing.Size(88, 17);
            lblEdited.TabIndex = 5;
            lblEdited.Text = "To be edited";
            // 
            // btnEdited
            // 
            btnEdited.BackColor = System.Drawing.Color.FromArgb(237, 180, 31);
            btnEdited.FlatAppearance.BorderSize = 0;
            btnEdited.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnEdited.Location = new System.Drawing.Point(200, 11);
            btnEdited.Name = "btnEdited";
            btnEdited.Size = new System.Drawing.Size(16, 17);
            btnEdited.TabIndex = 4;
            btnEdited.UseVisualStyleBackColor = false;
            // 
            // lblAdded
            // 
            lblAdded.AutoSize = true;
            lblAdded.BackColor = System.Drawing.Color.Transparent;
            lblAdded.Location = new System.Drawing.Point(112, 11);
            lblAdded.Name = "lblAdded";
            lblAdded.Size = new System.Drawing.Size(89, 17);
            lblAdded.TabIndex = 3;
            lblAdded.Text = "To be added";
            // 
            // btnAdded
            // 
            btnAdded.BackColor = System.Drawing.Color.FromArgb(39, 167, 38);
            btnAdded.FlatAppearance.BorderSize = 0;
            btnAdded.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnAdded.Location = new System.Drawing.Point(96, 11);
            btnAdded.Name = "btnAdded";
            btnAdded.Size = new System.Drawing.Size(16, 17);
            btnAdded.TabIndex = 2;
            btnAdded.UseVisualStyleBackColor = false;
            // 
            // lblNone
            // 
            lblNone.AutoSize = true;
            lblNone.BackColor = System.Drawing.Color.Transparent;
            lblNone.Location = new System.Drawing.Point(18, 10);
            lblNone.Name = "lblNone";
            lblNone.Size = new System.Drawing.Size(79, 17);
            lblNone.TabIndex = 1;
            lblNone.Text = "No Change";
            // 
            // btnNone
            // 
            btnNone.BackColor = System.Drawing.Color.Black;
            btnNone.FlatAppearance.BorderSize = 0;
            btnNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnNone.Location = new System.Drawing.Point(2, 10);
            btnNone.Name = "btnNone";
            btnNone.Size = new System.Drawing.Size(16, 17);
            btnNone.TabIndex = 0;
            btnNone.UseVisualStyleBackColor = false;
            // 
            // FrmLocationHierarchy
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(432, 503);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FrmLocationHierarchy";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Location Hierarchy";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Stays null; no designer component that needs a container is created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Filled only by the constructor; nodes hold their colour and Tag and are never recoloured
        /// later.
        /// </summary>
        private System.Windows.Forms.TreeView trvHierarchy;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Holds the colour legend; its buttons are plain colour swatches with no click handlers.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblRemoved;
        private System.Windows.Forms.Button btnRemoved;
        private System.Windows.Forms.Label lblEdited;
        private System.Windows.Forms.Button btnEdited;
        private System.Windows.Forms.Label lblAdded;
        private System.Windows.Forms.Button btnAdded;
        private System.Windows.Forms.Label lblNone;
        private System.Windows.Forms.Button btnNone;
    }
}
