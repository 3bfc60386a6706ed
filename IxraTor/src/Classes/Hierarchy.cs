/*
 * Compares two lists of hierarchy nodes by Id and returns one merged list in which each node, its
 * Sheet and its direct children carry a NodeStatus name as a string. GetHierarchyDifference first
 * copies every node of the first list with status None, then marks nodes missing from the second
 * list as Removed and those whose Text changed as Updated. A second pass walks the second list,
 * appends unseen nodes as New and diffs the Sheet and children of matched ones. Three shared flags
 * collect what changed under a node and are folded into its ChildrenStatus, then reset for the
 * next node.
 */
using Newtonsoft.Json;
using IxraTor.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxraTor.Classes
{
    /// <summary>
    /// Hierarchy
    /// </summary>
    public class Hierarchy
    {
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("Id")]
        public string Id { get; set; }
        /// <summary>
        /// Ifc Guid
        /// </summary>
        [JsonProperty("IfcGuid")]
        public string IfcGuid { get; set; }
        /// <summary>
        /// Text
        /// </summary>
        [JsonProperty("Text")]
        public string Text { get; set; }

        /// <summary>
        /// Category
        /// </summary>
        [JsonProperty("Category")]
        public string Category { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        [JsonProperty("Description")]
        public string Description { get; set; }
        /// <summary>
        /// children
        /// </summary>
        [JsonProperty("Children")]
        public List<Hierarchy> Children { get; set; }
        /// <summary>
        /// Polygon
        /// </summary>
        [JsonProperty("Polygon")]
        public Polygon Polygon { get; set; }
        /// <summary>
        /// Vertices3D
        /// </summary>
        [JsonProperty("Vertices3D")]
        public List<Vertex> Vertices3D { get; set; }
        /// <summary>
        /// Sheet
        /// </summary>
        [JsonProperty("Sheet")]
        public Sheet Sheet { get; set; }
        /// <summary>
        /// Element Properties
        /// </summary>
        [JsonProperty("ElementProperties")]
        public List<ElementProperty> ElementProperties { get; set; }
        /// <summary>
        /// Status
        /// </summary>
        [JsonProperty("Status")]
        public string Status { get; set; }
        /// <summary>
        /// Children Status
        /// </summary>
        [JsonProperty("ChildrenStatus")]
        public List<string> ChildrenStatus { get; set; }

        /// <summary>
        /// Gets the structural information difference b/w 2 json.
        /// </summary>
        /// <returns>The difference.</returns>
        /// <param name="jsonFirst">Json first.</param>
        /// <param name="jsonSecond">Json second.</param>
        public List<Hierarchy> GetHierarchyDifference(List<Hierarchy> jsonFirst, List<Hierarchy> jsonSecond)
        {
            // Any exception, for example from a null list or a null Text during comparison, makes
            // the method return null instead of a partial result.
            try
            {
                // Entries copied from jsonFirst keep its order and new entries are only appended,
                // so for a node that came from jsonFirst its index here is also its index in
                // jsonFirst, which the sheet check below relies on.
                List<Hierarchy> hierarchyDatas = new List<Hierarchy>();
                //Added for the first time
                jsonFirst.ForEach(x =>
                {
                    // The copy keeps only Id, Category, Description, Text, a fresh Sheet and a
                    // fresh list of direct children. IfcGuid, Vertices3D, ElementProperties and
                    // grandchildren are not carried over, and each child's Polygon object is
                    // shared by reference.
                    hierarchyDatas.Add(new Hierarchy
                    {
                        Id = x.Id,
                        Category = x.Category,
                        Description = x.Description,
                        Text = x.Text,
                        Sheet = x.Sheet == null ? null : new Sheet()
                        {
                            Id = x.Sheet.Id,
                            Text = x.Sheet.Text,
                            Path = x.Sheet.Path,
                            Status = NodeStatus.None.ToString()
                        },
                        Children = x.Children != null ? x.Children.Select(y => new Hierarchy
                        {
                            Id = y.Id,
                            Category = y.Category,
                            Description = y.Description,
                            Text = y.Text,
                            Polygon = y.Polygon,
                            Status = NodeStatus.None.ToString()
                        }).ToList() : null,
                        Status = NodeStatus.None.ToString()
                    });
                });

                //Check for the removed items
                bool isRemoved = false, isNew = false, isUpdated = false;
                // In the top-level pass a node is Removed if no jsonSecond entry has its Id.
                // Otherwise it is Updated if a matching entry's Text differs after lowercasing and
                // trimming, so "Level 1 " against "level 1" stays None.
                hierarchyDatas.ForEach(x =>
                {
                    //If id is in jsonFirst and not in json second, mark it as removed
                    if (jsonSecond.Where(y => y.Id == x.Id).Count() == 0)
                    {
                        x.Status = NodeStatus.Removed.ToString();
                        isRemoved = true;
                    }
                    else if (jsonSecond.Where(y => y.Id == x.Id && y.Text.ToLower().Trim() != x.Text.ToLower().Trim()).Count() > 0)
                    {
                        x.Status = NodeStatus.Updated.ToString();
                        isUpdated = true;
                    }
                    if (isRemoved)
                    {
                        // The node's own status is also written into ChildrenStatus, so a removed
                        // node starts with ["Removed"] and an updated one with ["Updated"]. The
                        // second loop later merges further values into this list.
                        x.ChildrenStatus = new List<string> { NodeStatus.Removed.ToString() };
                    }

                    if (isUpdated)
                    {
                        x.ChildrenStatus = new List<string> { NodeStatus.Updated.ToString() };
                    }

                    // The flags are reset for each node because the same variables are reused by
                    // the loop below.
                    isRemoved = false;
                    isUpdated = false;
                });

                // The second pass runs over jsonSecond in its order; each entry is either appended
                // as New or diffed against the merged node that has the same Id.
                for (int i = 0; i < jsonSecond.Count(); i++)
                {
                    // FindIndex returns the first merged node with the same Id, or -1 if there is
                    // none.
                    var idx = hierarchyDatas.FindIndex(x => x.Id == jsonSecond[i].Id);

                    if (idx < 0)
                    {
                        // A node that is new in jsonSecond gets New on itself, its Sheet, each
                        // direct child and its ChildrenStatus. The flags stay false for it, and
                        // the idx check further down leaves this ChildrenStatus untouched.
                        hierarchyDatas.Add(new Hierarchy
                        {
                            Id = jsonSecond[i].Id,
                            Category = jsonSecond[i].Category,
                            Description = jsonSecond[i].Description,
                            Text = jsonSecond[i].Text,
                            Sheet = jsonSecond[i].Sheet == null ? null : new Sheet()
                            {
                                Id = jsonSecond[i].Sheet.Id,
                                Text = jsonSecond[i].Sheet.Text,
                                Path = jsonSecond[i].Sheet.Path,
                                Status = NodeStatus.New.ToString()
                            },
                            Children = jsonSecond[i].Children != null ? jsonSecond[i].Children.Select(y => new Hierarchy
                            {
                                Id = y.Id,
                                Category = y.Category,
                                Description = y.Description,
                                Text = y.Text,
                                Polygon = y.Polygon,
                                Status = NodeStatus.New.ToString()
                            }).ToList() : null,
                            Status = NodeStatus.New.ToString(),
                            ChildrenStatus = new List<string>() { NodeStatus.New.ToString() }
                        });
                    }
                    else
                    {
                        //Check for Sheet
                        if (jsonSecond[i].Sheet != null && hierarchyDatas[idx].Sheet != null)
                        {
                            // Sheet text is compared case-sensitively and untrimmed against the
                            // original jsonFirst sheet. A difference replaces the merged sheet
                            // with a copy of the new one marked Updated.
                            if (jsonFirst[idx].Sheet != null && jsonFirst[idx].Sheet.Text != jsonSecond[i].Sheet.Text)
                            {
                                hierarchyDatas[idx].Sheet = new Sheet
                                {
                                    Id = jsonSecond[i].Sheet.Id,
                                    Text = jsonSecond[i].Sheet.Text,
                                    Path = jsonSecond[i].Sheet.Path,
                                    Status = NodeStatus.Updated.ToString()
                                };
                                isUpdated = true;
                            }
                        }
                        else if (jsonSecond[i].Sheet == null && hierarchyDatas[idx].Sheet != null)
                        {
                            // A sheet that existed before and is gone now is kept in the result
                            // but marked Removed, so consumers still see what disappeared.
                            hierarchyDatas[idx].Sheet.Status = NodeStatus.Removed.ToString();
                            isRemoved = true;
                        }
                        else if (jsonSecond[i].Sheet != null && hierarchyDatas[idx].Sheet == null)
                        {
                            // A sheet that appears only in jsonSecond is added and marked New.
                            hierarchyDatas[idx].Sheet = new Sheet
                            {
                                Id = jsonSecond[i].Sheet.Id,
                                Text = jsonSecond[i].Sheet.Text,
                                Path = jsonSecond[i].Sheet.Path,
                                Status = NodeStatus.New.ToString()
                            };
                            isNew = true;
                        }
                        //Has children or not
                        if (jsonSecond[i].Children != null && hierarchyDatas[idx].Children != null)
                        {
                            //Check for removed child nodes
                            hierarchyDatas[idx].Children.ForEach(x =>
                            {
                                // Each existing child is looked up by Id among the jsonSecond
                                // children. If none matches, the child is marked Removed but stays
                                // in the list.
                                var matchingChild = jsonSecond[i].Children.Where(y => y.Id == x.Id).FirstOrDefault();
                                if (matchingChild == null)
                                {
                                    x.Status = NodeStatus.Removed.ToString();
                                    isRemoved = true;
                                }
                                else if (matchingChild.Text.Trim() != x.Text.Trim())
                                {
                                    // Child text is compared after trimming only, so case counts
                                    // here, unlike the top-level check. "Room A" against "room a"
                                    // becomes Updated, and the merged Text becomes "room a".
                                    x.Text = matchingChild.Text.Trim();
                                    x.Status = NodeStatus.Updated.ToString();
                                    isUpdated = true;
                                }
                            });

                            //Check for newly added child nodes
                            jsonSecond[i].Children.ForEach(x =>
                            {
                                // Children of jsonSecond whose Id is not yet in the merged list
                                // are appended after the existing ones and marked New.
                                if (hierarchyDatas[idx].Children.Where(y => y.Id == x.Id).Count() == 0)
                                {
                                    hierarchyDatas[idx].Children.Add(new Hierarchy
                                    {
                                        Id = x.Id,
                                        Category = x.Category,
                                        Description = x.Description,
                                        Text = x.Text,
                                        Polygon = x.Polygon,
                                        Status = NodeStatus.New.ToString()
                                    });
                                    isNew = true;
                                }
                            });
                        }
                        else if (jsonSecond[i].Children == null && hierarchyDatas[idx].Children != null)
                        {
                            // If jsonSecond has no children list at all, every earlier child is
                            // kept and marked Removed.
                            hierarchyDatas[idx].Children.ForEach(x => x.Status = NodeStatus.Removed.ToString());
                            isRemoved = true;
                        }
                        else if (jsonSecond[i].Children != null && hierarchyDatas[idx].Children == null)
                        {
                            // If only jsonSecond has children, they are copied in and each is
                            // marked New.
                            hierarchyDatas[idx].Children = jsonSecond[i].Children.Select(y => new Hierarchy
                            {
                                Id = y.Id,
                                Category = y.Category,
                                Description = y.Description,
                                Text = y.Text,
                                Polygon = y.Polygon,
                                Status = NodeStatus.New.ToString()
                            }).ToList();
                            isNew = true;
                        }
                    }
                    //ChildStatus
                    List<string> status = new List<string>();
                    if (isRemoved)
                    {
                        status.Add(NodeStatus.Removed.ToString());
                    }

                    if (isUpdated)
                    {
                        status.Add(NodeStatus.Updated.ToString());
                    }

                    if (isNew)
                    {
                        status.Add(NodeStatus.New.ToString());
                    }

                    isRemoved = false;
                    isUpdated = false;
                    isNew = false;


                    // Only matched nodes are touched here; appended New nodes already hold their
                    // ChildrenStatus.
                    if (idx >= 0)
                    {
                        if (hierarchyDatas[idx].ChildrenStatus != null)
                        {
                            // This pass's values come first and the first-pass values are
                            // appended, then Distinct drops repeats. First-pass ["Updated"] plus
                            // this pass's ["Removed", "Updated"] gives ["Removed", "Updated"].
                            status.AddRange(hierarchyDatas[idx].ChildrenStatus.ToList());
                            hierarchyDatas[idx].ChildrenStatus = status.Distinct().ToList();
                        }
                        else
                        {
                            if (idx >= 0)
                            {
                                hierarchyDatas[idx].ChildrenStatus = status.Distinct().ToList();
                            }
                        }
                    }
                }
                // The result holds the jsonFirst nodes first, including Removed ones, then the New
                // nodes in jsonSecond order.
                return hierarchyDatas;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
