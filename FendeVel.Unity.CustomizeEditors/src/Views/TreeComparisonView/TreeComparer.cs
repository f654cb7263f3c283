/*
 * Compares two trees of presentation-model items position by position and produces differing
 * regions, each a pair of node ranges, one range per tree. CompareTree runs the stages in order:
 * it records both root lists, builds a pre-order list of index-path strings for each tree, walks
 * both trees in parallel to collect raw diffs into Result, and then merges diffs that directly
 * follow each other on both sides. The merge step reads the path lists built first. Each call
 * replaces Result.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.TreeComparisonView {
    public class TreeComparer {
        public IList<TreeDiffInfo> Result { get; private set; }
        IList<ITreeViewItemPM> lTree;
        IList<ITreeViewItemPM> rTree;
        /// <summary>
        /// Pre-order lists of every node's comma-joined index path, e.g. "0", "0,0", "1" for two
        /// roots whose first has one child; the entry after a path is the node that follows it when
        /// the tree is fully expanded.
        /// </summary>
        IList<string> leftPathStringList;
        IList<string> rightPathStringList;
        public void CompareTree(ITreeViewPM lTreePM, ITreeViewPM rTreePM) {
            Result = new List<TreeDiffInfo>();
            lTree = lTreePM.RootItems;
            rTree = rTreePM.RootItems;
            InitPathString();
            Comparer(lTree, rTree);
            ConcateDiff();
        }
        private void InitPathString() {
            leftPathStringList = new List<string>();
            GetPathString(leftPathStringList, "", lTree);
            rightPathStringList = new List<string>();
            GetPathString(rightPathStringList, "", rTree);
        }
        private void GetPathString(IList<string> pathStringList, string prefixPathString, IList<ITreeViewItemPM> iList) {
            int count = iList.Count;
            string pathString = null;
            for (int i = 0; i < count; i++) {
                // The root level has no prefix, so it yields "2" rather than ",2"; deeper levels
                // append ",i" to the parent's path.
                pathString = prefixPathString + (string.IsNullOrEmpty(prefixPathString) ? "" : ",") + i;
                pathStringList.Add(pathString);
                GetPathString(pathStringList, pathString, iList[i].Children);
            }
        }
        private void Comparer(IList<ITreeViewItemPM> lList, IList<ITreeViewItemPM> rList) {
            Stack<int> indexPathStack = new Stack<int>();
            Comparer(lList, rList, indexPathStack);
        }
        /// <summary>
        /// Walks sibling positions of both lists together while the stack holds the index path of
        /// the current position, pushed before and popped after each position; a null list counts
        /// as empty.
        /// </summary>
        private void Comparer(IList<ITreeViewItemPM> lList, IList<ITreeViewItemPM> rList, Stack<int> indexPathStack) {
            int lCount = lList == null ? 0 : lList.Count;
            int rCount = rList == null ? 0 : rList.Count;
            int maxCount = System.Math.Max(lCount, rCount);
            int minCount = System.Math.Min(lCount, rCount);
            for (int i = 0; i < maxCount; i++) {
                indexPathStack.Push(i);
                if (i < minCount) {
                    // A pair that is not Equal becomes a diff covering exactly that node on each
                    // side, from its top to its bottom; children are compared either way.
                    if (!lList[i].Equals(rList[i])) {
                        PopluateDiff(i, i, indexPathStack);
                    }
                    Comparer(lList[i].Children, rList[i].Children, indexPathStack);
                } else {
                    // Past the shorter list, all remaining items on the longer side form one diff,
                    // so it is recorded once and the loop stops, popping the position before
                    // leaving.
                    if (i < lCount) {
                        GetDiffWhenMismatchCount(lList, rList, lCount, i, true, indexPathStack);
                    } else if (i < rCount) {
                        GetDiffWhenMismatchCount(lList, rList, rCount, i, false, indexPathStack);
                    }
                    if (indexPathStack.Count > 0) {
                        indexPathStack.Pop();
                    }
                    break;
                }
                if (indexPathStack.Count > 0) {
                    indexPathStack.Pop();
                }
            }
        }
        /// <summary>
        /// Builds the diff for a run of extra siblings. On the longer side it spans from the top of
        /// the first extra item to the bottom of the deepest last descendant of the last item. On
        /// the shorter side it is an empty range at the bottom of what precedes the gap. E.g. left
        /// has 5 children and right 3 under [2]: with stack [2,3], the left range runs from [2,3]
        /// to [2,4] plus its last descendants, and the right point sits under [2,2] plus its last
        /// descendants.
        /// </summary>
        private void GetDiffWhenMismatchCount(IList<ITreeViewItemPM> lList, IList<ITreeViewItemPM> rList, int count, int i, bool isLeftHasItem, Stack<int> indexPathStack) {
            IList<int> selfIndexPath = indexPathStack.Reverse().ToList();
            IList<int> startIndexPath = indexPathStack.Reverse().ToList();
            IList<int> endIndexPath = indexPathStack.Reverse().ToList();
            endIndexPath.RemoveAt(endIndexPath.Count - 1);
            int lastChildIndex = i - 1;
            // When the gap starts at index 0 there is no preceding sibling, so the shorter side's
            // point stays at the bottom of the parent path.
            if (lastChildIndex >= 0) {
                IList<ITreeViewItemPM> startList = isLeftHasItem ? rList : lList;
                endIndexPath.Add(lastChildIndex);
                FillLastChildIndex(endIndexPath, startList[lastChildIndex]);
            }

            startIndexPath.RemoveAt(startIndexPath.Count - 1);
            startIndexPath.Add(count - 1);
            FillLastChildIndex(startIndexPath, (isLeftHasItem ? lList : rList)[count - 1]);
            if (isLeftHasItem) {
                Result.Add(new TreeDiffInfo(new NodesInfo(selfIndexPath, true, startIndexPath, false), new NodesInfo(endIndexPath, false, endIndexPath, false)));
            } else {
                Result.Add(new TreeDiffInfo(new NodesInfo(endIndexPath, false, endIndexPath, false), new NodesInfo(selfIndexPath, true, startIndexPath, false)));
            }
        }
        /// <summary>
        /// Descends through last children until it reaches a leaf, appending each index, so the
        /// path ends at the lowest item under itemPM in a fully expanded tree.
        /// </summary>
        private void FillLastChildIndex(IList<int> indexPath, ITreeViewItemPM itemPM) {
            ITreeViewItemPM item = itemPM;
            while (item != null) {
                int lastChildIndex = item.Children.Count - 1;
                if (lastChildIndex >= 0) {
                    item = item.Children[lastChildIndex];
                    indexPath.Add(lastChildIndex);
                } else {
                    item = null;
                }
            }
        }
        private void PopluateDiff(int lIndex, int rIndex, Stack<int> indexPathStack) {
            IList<int> iList = indexPathStack.Reverse().ToList();
            Result.Add(new TreeDiffInfo(new NodesInfo(iList, true, iList, false), new NodesInfo(iList, true, iList, false)));
        }
        /// <summary>
        /// Repeatedly takes the first diff and looks for one that directly follows it in both
        /// trees. A match is replaced by a single merged diff put back at the front so it can keep
        /// growing; otherwise the diff moves to the output. E.g. raw diffs for nodes "0" and "1"
        /// become one diff from the top of "0" to the bottom of "1".
        /// </summary>
        private void ConcateDiff() {
            IList<TreeDiffInfo> diffList = new List<TreeDiffInfo>();
            while (Result.Count > 0) {
                TreeDiffInfo firstDiff = Result[0];
                TreeDiffInfo neighbor = FindNextNeighbor(firstDiff);
                if (neighbor != null) {
                    TreeDiffInfo nneighbor = ConcateDiff(firstDiff, neighbor);
                    Result.Remove(firstDiff);
                    Result.Remove(neighbor);
                    Result.Insert(0, nneighbor);
                } else {
                    diffList.Add(firstDiff);
                    Result.RemoveAt(0);
                }
            }
            Result = diffList;
        }
        private TreeDiffInfo ConcateDiff(TreeDiffInfo firstDiff, TreeDiffInfo neighbor) {
            NodesInfo left = ConcateNodesInfo(firstDiff.LeftNodesInfo, neighbor.LeftNodesInfo);
            NodesInfo right = ConcateNodesInfo(firstDiff.RightNodesInfo, neighbor.RightNodesInfo);
            return new TreeDiffInfo(left, right);
        }
        private TreeDiffInfo FindNextNeighbor(TreeDiffInfo firstDiff) {
            TreeDiffInfo result = null;
            foreach (var item in Result) {
                if (firstDiff != item && IsNeighbor(firstDiff, item)) {
                    result = item;
                    break;
                }
            }
            return result;
        }
        private bool IsNeighbor(TreeDiffInfo firstDiff, TreeDiffInfo item) {
            return IsNeighbor(firstDiff.LeftNodesInfo, item.LeftNodesInfo, true) && IsNeighbor(firstDiff.RightNodesInfo, item.RightNodesInfo, false);
        }
        /// <summary>
        /// Only a range ending at a node's bottom can be followed, and only by a range starting at
        /// a node's top.
        /// </summary>
        private bool IsNeighbor(NodesInfo nodesInfo1, NodesInfo nodesInfo2, bool isLeft) {
            bool isNeighbor = false;
            if (!nodesInfo1.EndFromAbove && nodesInfo2.StartFromAbove) {
                if (IsNeighbor(nodesInfo1.EndIndexPath, nodesInfo2.StartIndexPath, isLeft)) {
                    isNeighbor = true;
                }
            }
            return isNeighbor;
        }
        /// <summary>
        /// The second path must be the entry right after the first in that tree's pre-order list.
        /// </summary>
        private bool IsNeighbor(IList<int> iList1, IList<int> iList2, bool isLeft) {
            string path1 = ListToString(iList1);
            string path2 = ListToString(iList2);
            IList<string> list = isLeft ? leftPathStringList : rightPathStringList;
            int index = list.IndexOf(path1) + 1;
            return list[index] == path2;
        }
        private string ListToString(IList<int> iList) {
            return string.Join(",", iList.Select(item => { return item.ToString(); }).ToArray());
        }
        private NodesInfo ConcateNodesInfo(NodesInfo nodesInfo1, NodesInfo nodesInfo2) {
            return new NodesInfo(nodesInfo1.StartIndexPath, nodesInfo1.StartFromAbove, nodesInfo2.EndIndexPath, nodesInfo2.EndFromAbove);
        }
    }
}
