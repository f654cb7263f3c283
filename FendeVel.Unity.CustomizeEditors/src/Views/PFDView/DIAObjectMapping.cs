/*
 * Ties each model node to its control wrapper and diagram node through three parallel lists that
 * share one index. Separate parent-to-child link records carry an order number per parent. Add
 * must receive all three objects together to keep the indexes aligned, and Clear empties all four
 * lists. The link records drive drag-and-drop navigation: children are read in ChildIndex order,
 * groups stand in as their first non-group descendant, and parents are found by climbing through
 * the last inconnect or through enclosing groups.
 */
using FendeVel.Unity.CustomizeEditors.PFD;
using DIALib;
using System.Collections.Generic;
using System.Linq;
using System;

namespace FendeVel.Unity.CustomizeEditors.Views.PFDView {
	public class DIAObjectMapping {
		public void Add(IPFDNode defnode, DIACtrlObject ctrlobject, DIALib.DIANode dianode) {
			this.defnodes.Add(defnode);
			this.ctrlobjects.Add(ctrlobject);
			this.dianodes.Add(dianode);
		}

		public void Clear() {
			this.defnodes.Clear();
			this.ctrlobjects.Clear();
			this.dianodes.Clear();
			this.nodeLinks.Clear();
		}

		/// <summary>
		/// Contains then IndexOf use Equals and return the earliest match, so with duplicate
		/// entries the first added wins.
		/// </summary>
		public DIACtrlObject GetCtrlByDIA(DIALib.DIANode dianode) {
			if (!this.dianodes.Contains(dianode))
				return null;

			int index = this.dianodes.IndexOf(dianode);
			return this.ctrlobjects[index];
		}

		public DIACtrlObject GetCtrlByDef(IPFDNode defnode) {
			if (!this.defnodes.Contains(defnode))
				return null;

			int index = -1;
			// For "Notes" nodes the index is the first entry with an equal hash code rather than
			// the IndexOf match; if none is found, index stays -1 and null is returned.
			if (defnode.Type == "Notes") {
				for (int i = 0; i < this.defnodes.Count; i++) {
					if (this.defnodes[i].GetHashCode() == defnode.GetHashCode()) {
						index = i;
						break;
					}
				}
			}
			else {
				index = this.defnodes.IndexOf(defnode);
			}
			if (index < 0)
				return null;

			return this.ctrlobjects[index];
		}

		public IPFDNode GetDefByCtrl(DIACtrlObject ctrlnode) {
			if (!this.ctrlobjects.Contains(ctrlnode))
				return null;

			int index = this.ctrlobjects.IndexOf(ctrlnode);
			return this.defnodes[index];
		}

		public IPFDNode GetDefByDIA(DIALib.DIANode dianode) {
			if (!this.dianodes.Contains(dianode))
				return null;

			int index = this.dianodes.IndexOf(dianode);
			return this.defnodes[index];
		}

		public int GetIndexOfDefNode(IPFDNode defNode) {
			return this.defnodes.IndexOf(defNode);
		}

		public IPFDNode GetDefNodeAtIndex(int index) {
			if (index < 0 || index >= this.defnodes.Count)
				return null;

			return this.defnodes[index];
		}

		public int GetNodeCount() {
			return this.defnodes.Count;
		}

		#region for sequencial insert
		/// <summary>
		/// The three lists are parallel: entry i of each belongs to the same node.
		/// </summary>
		List<FendeVel.Unity.CustomizeEditors.PFD.IPFDNode> defnodes = new List<IPFDNode>();
		List<DIACtrlObject> ctrlobjects = new List<DIACtrlObject>();
		List<DIALib.DIANode> dianodes = new List<DIALib.DIANode>();

		List<NodeLinkInfo> nodeLinks = new List<NodeLinkInfo>();

		#endregion

		/// <summary>
		/// 添加inconnect及其对应的childNode信息
		/// </summary>
		/// <param name="inconnect">入队节点</param>
		/// <param name="defnode">出队节点</param>
		public void AddLinkInfo(IPFDNode inconnect, IPFDNode defnode) {
			// ChildIndex is the number of records already added for the same parent. Adding P→A,
			// P→B and then Q→C gives indexes 0, 1 and 0.
			int index = 0;
			foreach (var item in this.nodeLinks) {
				if (item.From.Equals(inconnect))
					index++;
			}
			this.nodeLinks.Add(new NodeLinkInfo(inconnect, defnode, index));
		}

		/// <summary>
		/// 根据LinkInfo获取child在父亲中的序号
		/// </summary>
		/// <param name="inconnect"></param>
		/// <param name="defnode"></param>
		/// <returns></returns>
		public int GetChildIndexByLinkInfo(IPFDNode inconnect, IPFDNode defnode) {
			foreach (var item in this.nodeLinks) {
				// The first matching record wins; -1 means no record links the pair.
				if (item.From.Equals(inconnect) && item.To.Equals(defnode))
					return item.ChildIndex;
			}

			return -1;
		}

		/*--------Dragndrop Insert----------*/
		/// <summary>
		/// node作为父亲，获取第一个孩子，如果第一个孩子是Group，迭代获取
		/// </summary>
		/// <param name="group">初始要插入Group</param>
		/// <returns>第一个孩子节点，或者没有找到则返回初始的Group节点
		/// 后面的方法需要用到这个结果用于结点插入，这样对于Group而言既可以作为结点插在该Group的内部
		/// 也可以作为插在该Group之后的节点
		/// 此外，这里的返回值是为了能从第一个结点迭代得到最后一个结点，方便后续的测试操作，不排除以后有别的算法取得最终第一个结点而做其他操作，但还是使用这个返回值比较方便
		///  </returns>
		public IPFDNode GetFirstNodeInGroup(IPFDGroup group) {
			// Descends through first children while the current group is used and non-empty. For
			// G1 whose first child is G2, whose first child is node N, the result is N; an unused
			// or empty group returns itself.
			IPFDNode firstnode = group;
			while (group.IsUsed && group.Children.Count > 0) {
				firstnode = group.Children[0];
				if (!(firstnode is IPFDGroup)) break;

				//如果还有子Group，继续寻找
				group = firstnode as IPFDGroup;
			}
			return firstnode;
		}

		public IPFDNode GetNextChild(IPFDNode parent, IPFDNode peekNode) {
			if (peekNode is IPFDGroup) {
				peekNode = this.GetFirstNodeInGroup(peekNode as IPFDGroup);
			}
			var children = this.GetChildrenNodes(parent);
			// IndexOf gives -1 when peekNode is not a child, so the next line yields index 0, the
			// first child. For the last of three children, Min(2, 3) returns that same child.
			var index = children.IndexOf(peekNode);
			index = Math.Min(children.Count - 1, index + 1);
			// An empty list makes index Min(-1, 0) = -1, so this check must come before indexing.
			if (children.Count <= 0) {
				return null;
			}

			return children[index];
		}

		/// <summary>
		/// 确定peekNode是不是parent的最后一个孩子
		/// </summary>
		/// <param name="parent">父亲节点</param>
		/// <param name="node">待测试的节点</param>
		/// <returns></returns>
		public bool IsTheLastChild(IPFDNode parent, IPFDNode node) {
			// True when the node, or its group's first leaf, is the parent's last child. Otherwise
			// it climbs enclosing groups while each step is the first child of a used group, and
			// the result is true if any group on the way equals the last child.
			var result = false;
			var children = this.GetChildrenNodes(parent);
			if (children.Count > 0) {
				var targetNode = node;
				if (targetNode is IPFDGroup) {
					targetNode = this.GetFirstNodeInGroup(targetNode as IPFDGroup);
				}
				if (!children[children.Count - 1].Equals(targetNode)) {
					do {
						targetNode = targetNode.Group;
						if (targetNode != null && children[children.Count - 1].Equals(targetNode)) {
							result = true;
						}

						if (targetNode != null && targetNode.Group != null && targetNode.Group.IsUsed
							&& targetNode.Group.Children.Count > 0) {
							if (targetNode.Group.Children[0].Equals(targetNode))
								continue;
						}

						break;

					} while (true);

				}
				else
					result = true;

			}

			return result;
		}

		public bool IsTheLastInconnect(IPFDNode node, IPFDNode inConnect) {

			// True when the node's last inconnect equals inConnect or one of the groups that
			// enclose it, checked from innermost outward; false when the node has no inconnects.
			var parents = node.Inconnects;
			bool result = false;
			if (node.Inconnects.Count > 0) {
				var parent = parents[parents.Count - 1];
				var child = inConnect;
				while (true) {
					if (result = child.Equals(parent))
						break;

					var next = child.Group;
					child = next; if (next == null) break;
				}
			}

			return result;
		}

		/// <summary>
		/// 获取给定节点的父结点信息
		/// </summary>
		/// <param name="node">给定的节点</param>
		/// <returns></returns>
		IPFDNode GetParents(IPFDNode node) {
			// Returns the last inconnect. If there is none, it moves up to the enclosing group,
			// but only when that group has exactly one child without inconnects; otherwise it
			// returns null.
			IPFDNode parent = null;
			var currentNode = node;
			while (true) {
				var parents = currentNode.Inconnects;
				if (parents != null && parents.Count > 0) {
					parent = parents[parents.Count - 1];
				}

				if (parent != null) break;

				// IsSingleStartGroup reads Children without a null check, so a node with no group
				// stops the search here.
				if (currentNode.Group != null && this.IsSingleStartGroup(currentNode.Group)) {
					//如果父节点为空，则需要转turn到Group,
					var group = currentNode.Group;
					currentNode = group; if (group == null) break; continue;
				}

				break;
			}

			return parent;
		}

		bool IsSingleStartGroup(IPFDGroup currentGroup) {
			// Counts children whose Inconnects is null or empty; exactly one such child makes the
			// group a single-start group.
			return currentGroup.Children.Where(item => item.Inconnects == null || item.Inconnects.Count == 0).Count() == 1;
		}


		IList<IPFDNode> GetChildrenNodes(IPFDNode node) {
			IList<IPFDNode> result = new List<IPFDNode>();
			IPFDNode parent = node;
			IList<IPFDNode> childrenNodes = null;

			// Climbs to enclosing groups until a level has link records or there are no more
			// groups. Groups in the result are replaced by their first leaf, so callers comparing
			// with IndexOf or Equals must pass leaves.
			do {
				childrenNodes = (from item in this.nodeLinks
				                 where item.From.Equals(parent)
				                 orderby item.ChildIndex
				                 select item.To).ToList();
				parent = parent.Group;
			} while (childrenNodes.Count == 0 && parent != null);

			foreach (var item in childrenNodes) {
				var peekNode = item;
				if (peekNode is IPFDGroup) {
					peekNode = this.GetFirstNodeInGroup(peekNode as IPFDGroup);
				}

				result.Add(peekNode);
			}

			return result;
		}

		/// <summary>
		/// 查找某个节点再次分叉的位置信息
		/// </summary>
		/// <param name="node">节点信息</param>
		/// <returns>返回最靠近初始节点的分叉节点信息，如果第二次分叉结果就是第一个node节点，则返回初始node
		/// 否则往上追溯，一直追溯到最开始的父节点</returns>
		public IPFDNode GetBranchRoot(IPFDNode node) {
			//首先用node查找，注意node的与~child~的关系，从而找见父节点

			IPFDNode currentNode = node;
			IPFDNode result = null;
			
			// Climbs parents until one has at least one outgoing link record and returns it. With
			// C.Inconnects = [B], B.Inconnects = [A] and records only from A, GetBranchRoot(C)
			// returns A. If the climb reaches null, the node itself is returned.
			do {
				currentNode = this.GetParents(currentNode);

				result = currentNode;
				if (currentNode == null)
					break;
			} while ((from item in this.nodeLinks
			          where item.From.Equals(currentNode)
						select item.To).Select(item => item).Count() < 1);

			return result ?? node;
		}

		public IPFDNode GetBranchPeek(IPFDNode node) {
			IPFDNode currentNode = node;
			IPFDNode result = null;

			// Uses the same climb as GetBranchRoot but keeps the node one step below the stopping
			// point: in the A, B, C example it returns B, and if the climb ends at null it returns
			// the topmost node reached.
			do {

				result = currentNode;

				currentNode = this.GetParents(currentNode);

				if (currentNode == null)
					break;
			} while ((from item in this.nodeLinks
			          where item.From.Equals(currentNode)
			          select item.To).Select(item => item).Count() < 1);

			return result;
		}

		/// <summary>
		/// Re-reads position and size from each model node into its diagram node.
		/// </summary>
		public void UpdatePFDData() {
			foreach (DIACtrlObject item in this.ctrlobjects) {
				item.UpdatePFDData();
			}
		}
	}
}
