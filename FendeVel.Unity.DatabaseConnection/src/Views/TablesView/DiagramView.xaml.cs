/*
 * Draws a diagram of tables and their links on a canvas from the IDiagramShape items in
 * DiagramShapes, and exports it as an image or a printout. RefreshView replaces all canvas
 * children with new node and link views and counts the nodes still loading. Each node's Loaded and
 * SizeChanged events call OnNodeLoaded. Once the count reaches zero, it flows unplaced nodes into
 * rows across the scroll viewer's width and sizes the canvas. If a node was selected since the
 * last refresh, RefreshView first saves node positions by table name so those tables keep their
 * place. GetImageStream renders the canvas for both SaveAs and PrintView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FendeVel.Unity.DatabaseConnection.Shapes;
using FendeVel.Unity.DatabaseConnection.Views.DiagramView;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
	/// <summary>
	/// Interaction logic for DiagramView.xaml
	/// </summary>
	public partial class DiagramView : UserControl, IDiagramView
	{
		#region Fields (9) 

		private ObservableCollection<IDiagramShape> shapes;
		/// <summary>
		/// Nodes created by RefreshView that are still waiting to load. Each Loaded or SizeChanged
		/// event decrements it, never below zero.
		/// </summary>
		private int countLoadingNodes;
		/// <summary>
		/// True from RefreshView or a node resize until a complete layout pass in OnNodeLoaded
		/// finishes.
		/// </summary>
		private bool needRefresh;
		/// <summary>
		/// Where automatic row placement starts; RefreshView moves it past the right and bottom
		/// edges of the saved nodes.
		/// </summary>
		double currentStartX = 10;
		double currentStartY = 10;
		/// <summary>
		/// Entries are only added or overwritten, so a table keeps its saved position through later
		/// refreshes and is skipped by automatic placement.
		/// </summary>
		Dictionary<string, NodePM> _dictOldNodePM = new Dictionary<string, NodePM>();//用于保存刷新前的Node信息
		/// <summary>
		/// Set when the user selects a node and cleared by RefreshView; while set, node resizes
		/// trigger no relayout, and the next refresh saves positions.
		/// </summary>
		private bool keepResizeRefresh;

		#endregion Fields 

		public DiagramView()
		{
			this.InitializeComponent();
			this.shapes = new ObservableCollection<IDiagramShape>();
			this.diagramCanvas.AllowDragOutOfView = true;
		}

		/// <summary>
		/// Nodes的Loaded事件，判断是否是刷新Nodes位置
		/// </summary>
		private void OnNodeLoaded(
			object sender,
			RoutedEventArgs e)
		{
			// The Loaded and SizeChanged events of every new node both land here, and layout waits
			// until the counter reaches zero.
			if (countLoadingNodes > 0)
				countLoadingNodes--;

			if (countLoadingNodes > 0)
				return;

			if (this.needRefresh)
			{
				double startX = currentStartX;
				double startY = currentStartY;
				double maxHeight = 0;
				double maxWidth = 10;
				double maxHeightWidth = 10;
				foreach (UIElement ele in this.diagramCanvas.Children)
				{
					if (ele is DiagramNodeView)
					{
						DiagramNodeView diagramNodeView = ele as DiagramNodeView;
						// A node that has not been measured yet aborts the whole pass with
						// needRefresh still true, so a later Loaded or SizeChanged event retries;
						// the canvas size is left as it was.
						if (diagramNodeView.ActualWidth <= 0)
							return;
						//寻找最大的Width
						if (!double.IsNaN(Canvas.GetLeft(ele)) && !double.IsNaN(Canvas.GetTop(ele)))
						{
							// Nodes that are already positioned, including restored ones, count
							// toward the canvas extent even when placement skips them below.
							maxWidth = Math.Max(Canvas.GetLeft(ele) + diagramNodeView.ActualWidth + 20, maxWidth);
							maxHeightWidth = Math.Max(Canvas.GetTop(ele) + diagramNodeView.ActualHeight + 20, maxHeightWidth);
						}
						INodePM pm = diagramNodeView.DataContext as INodePM;

						//有保存记录的进行跳过重新寻找下一个空位添加
						if (pm != null && _dictOldNodePM.ContainsKey(pm.TableName))
						{
							continue;
						}
						//从left为10为起始，每增加一个目标元素，left+=目标元素width，直到超出可视宽度为止
						if (startX + diagramNodeView.ActualWidth >= this.scrollView.ActualWidth)
						{
							// Wraps to a new row. Example: with a viewer 500 wide and nodes 200
							// wide starting at 10, the first node goes at 10 and the second at
							// 230. The third (450 + 200 >= 500) starts the next row at x 10, with
							// y raised by the tallest node so far plus 20.
							startX = 10;
							startY = startY + maxHeight + 20;
							// The row height tracker restarts at 10, not 0, so the row after this
							// one starts at least 30 lower.
							maxHeight = 10;
						}


						Canvas.SetLeft(ele, startX);
						Canvas.SetTop(ele, startY);
						this.diagramCanvas.RefreshNode(diagramNodeView);
						startX = startX + diagramNodeView.ActualWidth + 20;
						maxHeight = Math.Max(diagramNodeView.ActualHeight, maxHeight);
						maxWidth = Math.Max(Canvas.GetLeft(ele) + diagramNodeView.ActualWidth + 20, maxWidth);
						maxHeightWidth = Math.Max(Canvas.GetTop(ele) + diagramNodeView.ActualHeight + 20, maxHeightWidth);
						diagramNodeView.UpdateConnectionPoints();
					}
				}
				// Canvas size is the furthest right and bottom node edge plus 20, at least 10;
				// GetImageStream uses this size for exports.
				this.diagramCanvas.Width = maxWidth;
				this.diagramCanvas.Height = maxHeightWidth;
				this.needRefresh = false;
			}
			else
			{
				//Fix13879，更改过表后右键刷新，布局点丢失问题
				if (sender is DiagramNodeView)
				{
					// With no layout pending, only the node that raised the event is refreshed on
					// the canvas and its link points updated; nothing is moved.
					DiagramNodeView diagramNodeView = sender as DiagramNodeView;
					this.diagramCanvas.RefreshNode(diagramNodeView);
					diagramNodeView.UpdateConnectionPoints();
				}
			}
		}

		/// <summary>
		/// 刷新方法
		/// </summary>
		public void RefreshView()
		{
			#region 保留刷新前Node布局
			//这两个判断//点击切换顺序---》双击编辑--->刷新不判断，双击然后Cancel--->等结构改变后刷新
			if (!this.needRefresh && this.keepResizeRefresh && this.diagramCanvas.Children.Count > 0)
			{
				this.currentStartX = 10;
				this.currentStartY = 10;
				//这里是把刷新前Node的Left，Top，((PM)Node.DataContext)的TableName取出来存入字典。
				foreach (UIElement ele in this.diagramCanvas.Children)
				{
					if (ele is DiagramNodeView)
					{
						DiagramNodeView diagramNodeView = ele as DiagramNodeView;
						NodePM oldPM = diagramNodeView.DataContext as NodePM;//取出
						if (oldPM != null)
						{
							_dictOldNodePM[oldPM.TableName] = oldPM;
							// The start point becomes the furthest right and bottom edge of the
							// saved nodes, using the model's PositionX and PositionY. For example,
							// a node at PositionX 300 that is 150 wide moves currentStartX to 450,
							// so newly added tables are placed from there.
							this.currentStartX = this.currentStartX > oldPM.PositionX + diagramNodeView.ActualWidth ? this.currentStartX : oldPM.PositionX + diagramNodeView.ActualWidth;
							this.currentStartY = this.currentStartY > oldPM.PositionY + diagramNodeView.ActualHeight ? this.currentStartY : oldPM.PositionY + diagramNodeView.ActualHeight;
						}
					}
				}
			}
			#endregion
			this.needRefresh = true;
			this.keepResizeRefresh = false;
			// Every child view is discarded and rebuilt; only the saved positions carry over.
			this.diagramCanvas.Children.Clear();
			var tempselected = false;

			foreach (IDiagramShape shape in this.DiagramShapes)
			{
				// 添加节点
				if (shape is INodePM)
				{
					INodePM nodePM = shape as INodePM;

					++this.countLoadingNodes;
					DiagramNodeView diagramNodeView = new DiagramNodeView();
					// Handlers are attached before the node joins the canvas so that its first
					// Loaded and SizeChanged are caught.
					diagramNodeView.SizeChanged += new SizeChangedEventHandler(OnNodeLoaded); // 跟踪UserControl大小变化
					diagramNodeView.SizeChanged += new SizeChangedEventHandler(this.OnNodeSizeChanged); // 跟踪UserControl大小变化
					diagramNodeView.Loaded += new RoutedEventHandler(OnNodeLoaded); // 跟踪UserControl加载的动作
					diagramNodeView.DataContext = nodePM;
					this.diagramCanvas.Children.Add(diagramNodeView);
					if (!tempselected)
					{
						tempselected = true;
						// The handler is detached around this programmatic selection of the first
						// node so that it does not set keepResizeRefresh.
						this.diagramCanvas.SelectionChanged -= this.OnDiagramNodeSelectionChanged;
						this.diagramCanvas.SelectOneNode(diagramNodeView);
						this.diagramCanvas.SelectionChanged += this.OnDiagramNodeSelectionChanged;
					}

					if (_dictOldNodePM.ContainsKey(nodePM.TableName))
					{
						NodePM oldPM = _dictOldNodePM[nodePM.TableName];
						Canvas.SetLeft(diagramNodeView, oldPM.PositionX);
						Canvas.SetTop(diagramNodeView, oldPM.PositionY);
					}
				}

				// 添加连接
				if (shape is ILinkPM)
				{
					DiagramLinkView diagramLinkView = new DiagramLinkView();
					diagramLinkView.LinkPM = shape as ILinkPM;
					this.diagramCanvas.Children.Add(diagramLinkView);
				}
			}
		}

		/// <summary>
		/// Node的大小发生变化时发生
		/// </summary>
		void OnNodeSizeChanged(object sender, RoutedEventArgs e)
		{
			if (this.keepResizeRefresh)
				return;

			if (!(sender is DiagramNodeView))
				return;

			// A resize after the initial loads have counted down forces a full relayout. The null
			// sender is harmless because OnNodeLoaded reads it only when no layout is pending.
			if (countLoadingNodes <= 0) //第一次加载时不需要重新刷新一次
			{
				this.needRefresh = true;
				OnNodeLoaded(null, null); // 刷新节点位置
			}
		}

		/// <summary>
		/// Node选择后发生
		/// </summary>
		private void OnDiagramNodeSelectionChanged(object source, Common.SelectionEventArgs e)
		{
			// Marks a user node selection, which stops relayout on resize and makes the next
			// RefreshView keep positions.
			this.keepResizeRefresh = true;
		}

		/// <summary>
		/// 打印方法
		/// </summary>
		public void PrintView(double zoomValue, string description)
		{
			PrintDialog pd = new PrintDialog();
			if (pd.ShowDialog() == true)
			{
				int marginLeft = 20;
				int marginTop = 20;
				// Printable area less a 20-unit margin on each side.
				int documentWidth = (int)pd.PrintableAreaWidth - marginLeft * 2;
				int documentHeight = (int)pd.PrintableAreaHeight - marginTop * 2;

				System.Drawing.Image fitSourceImage = System.Drawing.Image.FromStream(GetImageStream(zoomValue, ".jpg"));

				int targetWidth = documentWidth;
				int targetHeight = documentHeight;
				// Scales the snapshot to fit, keeping its aspect ratio and never enlarging it.
				// Example: a 2000x1000 image in a 700x1000 area is wider in proportion (2 > 0.7),
				// so it is fitted by width to 700x350. Integer division truncates.
				if (((double)fitSourceImage.Width / (double)fitSourceImage.Height > (double)targetWidth / (double)targetHeight))
				{//以宽压缩
					if (documentWidth > fitSourceImage.Width)
					{
						targetWidth = fitSourceImage.Width;
						targetHeight = fitSourceImage.Height;
					}
					else
					{
						targetHeight = fitSourceImage.Height * documentWidth / fitSourceImage.Width;
					}
				}
				else
				{//以高压缩
					if (documentHeight > fitSourceImage.Height)
					{
						targetWidth = fitSourceImage.Width;
						targetHeight = fitSourceImage.Height;
					}
					else
					{
						targetWidth = fitSourceImage.Width * documentHeight / fitSourceImage.Height;
					}
				}


				// The bitmap adds the margins back, leaving a white border around the image drawn
				// at (20, 20); in the example it is 740x390.
				System.Drawing.Image fitTarget = new Bitmap(targetWidth + marginLeft * 2, targetHeight + marginTop * 2);
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(fitTarget);
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.Clear(System.Drawing.Color.White);
				graphics.DrawImage(fitSourceImage, new System.Drawing.Rectangle(marginLeft, marginTop, targetWidth, targetHeight), new System.Drawing.Rectangle(0, 0, fitSourceImage.Width, fitSourceImage.Height), GraphicsUnit.Pixel);
				graphics.Dispose();

				MemoryStream ms = new MemoryStream();
				fitTarget.Save(ms, ImageFormat.Jpeg);

				BitmapImage fitSourceBmp = new BitmapImage();
				fitSourceBmp.BeginInit();
				// The JPEG bytes are copied into a fresh stream and decoded into a WPF bitmap so
				// they can be drawn into a DrawingVisual for PrintVisual.
				fitSourceBmp.StreamSource = new MemoryStream(ms.ToArray());
				fitSourceBmp.CreateOptions = BitmapCreateOptions.None;
				fitSourceBmp.CacheOption = BitmapCacheOption.Default;
				fitSourceBmp.EndInit();

				DrawingVisual dv = new DrawingVisual();
				DrawingContext dc = dv.RenderOpen();
				// Drawn at the origin at the bitmap's pixel size, taken as device-independent
				// units.
				dc.DrawImage(fitSourceBmp, new Rect { Width = fitTarget.Width, Height = fitTarget.Height });
				dc.Close();
				pd.PrintVisual(dv, description);
				fitSourceImage.Dispose();
			}
		}

		/// <summary>
		/// 保存为图片方法
		/// </summary>
		public void SaveAs(double zoomValue)
		{
			Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
			sfd.RestoreDirectory = true;
			sfd.FileName = "Image";
			sfd.DefaultExt = ".png";
			sfd.Filter = "Image (.png)|*.png|Image (.jpg)|*.jpg|Image (.gif)|*.gif|Image (.bmp)|*.bmp";

			// ShowDialog returns false when the user cancels, so nothing is written.
			if (sfd.ShowDialog().Value)
			{
				// The format follows the chosen file's extension; anything other than png, gif,
				// jpg or jpeg is written as BMP.
				byte[] bytes = GetImageStream(zoomValue, Path.GetExtension(sfd.FileName)).ToArray();

				// FileMode.Create replaces an existing file of the same name.
				FileStream fileStream = new FileStream(sfd.FileName, FileMode.Create);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Close();
			}
		}

		public ObservableCollection<IDiagramShape> DiagramShapes
		{
			get { return this.shapes; }
			set { this.shapes = value; }
		}

		/// <summary>
		/// 该方法获取UserControl的快照图片
		/// </summary>
		private MemoryStream GetImageStream(double zoomValue, string _extension)
		{
			//获取用户控件边框大小(Left,Top,Width,Height)
			Rect UserControlRect = VisualTreeHelper.GetDescendantBounds(diagramCanvas);

			//创建一个DrawingVisual对象
			DrawingVisual drawingVisual = new DrawingVisual();
			using (DrawingContext drawingContext = drawingVisual.RenderOpen())
			{
				VisualBrush visualBrush = new VisualBrush(diagramCanvas);
				// The brush fills the rectangle that covers all drawn descendants, so the snapshot
				// reproduces the canvas contents at their own coordinates.
				drawingContext.DrawRectangle(visualBrush, null, UserControlRect);
			}

			//根据当前的DiagramCanvas大小计算尺寸
			System.Windows.Size size = new System.Windows.Size(this.diagramCanvas.Width, this.diagramCanvas.Height);

			//根据DPI和指定格式创建一张渲染后位图
			RenderTargetBitmap image = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
			// The bitmap uses the canvas Width and Height set by layout, at 96 DPI, so anything
			// beyond them is cut off; the int casts drop fractions.
			image.Clear();
			image.Render(drawingVisual);

			//利用图形编码器将指定格式的位图编码
			MemoryStream ms = new MemoryStream();
			// Extension matching ignores case, and .jpg and .jpeg share the JPEG encoder.
			switch (_extension.ToLower())
			{
				case ".png":
					PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
					pngBitmapEncoder.Frames.Add(BitmapFrame.Create(image));
					pngBitmapEncoder.Save(ms);
					break;
				case ".gif":
					GifBitmapEncoder gifBitmapEncoder = new GifBitmapEncoder();
					gifBitmapEncoder.Frames.Add(BitmapFrame.Create(image));
					gifBitmapEncoder.Save(ms);
					break;
				case ".jpg":
				case ".jpeg":
					JpegBitmapEncoder jpegBitmapEncoder = new JpegBitmapEncoder();
					jpegBitmapEncoder.Frames.Add(BitmapFrame.Create(image));
					jpegBitmapEncoder.Save(ms);
					break;
				default:
					BmpBitmapEncoder bmpBitmapEncoder = new BmpBitmapEncoder();
					bmpBitmapEncoder.Frames.Add(BitmapFrame.Create(image));
					bmpBitmapEncoder.Save(ms);
					break;
			}
			// Rewound so that callers read or copy the image from the start.
			ms.Position = 0;
			return ms;
		}
	}
}
