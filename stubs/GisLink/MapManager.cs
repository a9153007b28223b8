// Stand-in for the host GIS's map manager and map editor, the plug-in's way into the host. The
// host is not rebuilt: these are only the members the plug-in calls, doing their work plainly on
// the SisMap model. Object types in Get*/Set*(type, index, name): 0 the current item, 4 the
// window, 5 an overlay, 8 a loaded NOL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Cadcorp.SIS.GisLink.Library
{
    public partial class MapManager : IDisposable
    {
        protected readonly SisApplication _app;

        public MapManager(SisApplication app) { _app = app; }

        protected SisMap Map
        {
            get
            {
                if (_app.Map == null) throw new InvalidOperationException("No map is open");
                return _app.Map;
            }
        }

        public virtual void Dispose() { }

        #region profile and NOL files
        public string GetProfileStr(string key, string defaultValue) => _app.Profile.Get(key, defaultValue);

        public void SetProfileStr(string key, string value) => _app.Profile.Set(key, value);

        public int GetNumNol() => _app.Nols.Count;

        public void NolInsert(string path, int position, int load)
        {
            _app.Nols.Insert(Math.Min(position, _app.Nols.Count), new Nol(path));
        }

        /// <summary>The names of every loaded NOL entry of the type, separated by tabs.</summary>
        public string NolCatalog(string type, int sorted)
        {
            return string.Join("\t", _app.Nols.SelectMany(n => n.Entries).Where(e => e.Type == type).Select(e => e.Name));
        }
        #endregion

        #region properties
        private Dictionary<string, object> Props(int objectType, int index)
        {
            switch (objectType)
            {
                case 0: return Current.Props;
                case 4: return Map.Window;
                case 5: return Map.Overlays[index].Props;
                default: throw new ArgumentException("Object type not supported: " + objectType);
            }
        }

        private object Get(int objectType, int index, string name)
        {
            if (objectType == 8 && name == "_name$") return _app.Nols[index].Path;
            if (objectType == 4 && name == "_nOverlay&") return Map.Overlays.Count;
            if (objectType == 5 && name == "_name$") return Map.Overlays[index].Name;
            if (objectType == 5 && name == "_nDataset&") return index + 1;
            if (objectType == 5 && name == "_status&" && !Map.Overlays[index].Props.ContainsKey(name)) return 2;   // shown
            if (objectType == 0) return ItemProp(Current, name);
            Props(objectType, index).TryGetValue(name, out object value);
            return value;
        }

        /// <summary>A property of the item, or of the host's own (starting with _); null where it has none.</summary>
        protected static object ItemProp(SisItem item, string name)
        {
            switch (name)
            {
                case "_id&": return item.Id;
                case "_class$": return item.Class;
                case "_ox#": return item.Points[0][0];
                case "_oy#": return item.Points[0][1];
                case "_length#": return Geometry.Length(item.Points);
                case "_sx#": return item.Points.Max(p => p[0]) - item.Points.Min(p => p[0]);
                case "_sy#": return item.Points.Max(p => p[1]) - item.Points.Min(p => p[1]);
                case "_attributes$": return string.Join(" ", item.Props.Keys.Where(k => !k.StartsWith("_")));
            }
            item.Props.TryGetValue(name, out object value);
            return value;
        }

        private Func<string, object> Lookup(int objectType, int index)
        {
            if (objectType == 0) { var item = Current; return name => ItemProp(item, name); }
            var props = Props(objectType, index);
            return name => props.TryGetValue(name, out object value) ? value : null;
        }

        public object Evaluate(int objectType, int index, string expression)
        {
            return Convert.ToString(new Expression(expression).Evaluate(Lookup(objectType, index)), CultureInfo.InvariantCulture);
        }

        /// <summary>A true test gives -1, as the host's booleans do.</summary>
        public int EvaluateInt(int objectType, int index, string expression)
        {
            object value = new Expression(expression).Evaluate(Lookup(objectType, index));
            return value is bool b ? (b ? -1 : 0) : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public string GetStr(int objectType, int index, string name) => Convert.ToString(Get(objectType, index, name) ?? "", CultureInfo.InvariantCulture);

        public int GetInt(int objectType, int index, string name) => Convert.ToInt32(Get(objectType, index, name) ?? 0, CultureInfo.InvariantCulture);

        public double GetFlt(int objectType, int index, string name) => Convert.ToDouble(Get(objectType, index, name) ?? 0.0, CultureInfo.InvariantCulture);

        public void SetStr(int objectType, int index, string name, string value) => Props(objectType, index)[name] = value;

        public void SetInt(int objectType, int index, string name, int value) => Props(objectType, index)[name] = value;

        public void SetFlt(int objectType, int index, string name, double value) => Props(objectType, index)[name] = value;

        public void RemoveProperty(short objectType, int index, string name) => Props(objectType, index).Remove(name);

        public void UpdateItem() { }
        #endregion

        #region items and overlays
        protected SisItem Current
        {
            get
            {
                if (Map.CurrentItem == null) throw new InvalidOperationException("No current item");
                return Map.CurrentItem;
            }
        }

        /// <summary>The dataset of the current item: its overlay's position plus one.</summary>
        public int GetDataset() => Map.Overlays.FindIndex(o => o.Items.Contains(Current)) + 1;

        public void CreateInternalOverlay(string name, short position)
        {
            Map.Overlays.Insert(Math.Min(position, Map.Overlays.Count), new SisSection { Type = "Overlay", Name = name });
        }

        public void RemoveOverlay(int index) => Map.Overlays.RemoveAt(index);

        protected SisItem Store(string itemClass, List<double[]> points)
        {
            int overlay = Convert.ToInt32(Map.Window.TryGetValue("_nDefaultOverlay&", out object o) ? o : 0);
            if (Map.Overlays.Count == 0) CreateInternalOverlay("Overlay", 0);
            var item = new SisItem { Id = Map.NextId++, Class = itemClass, Points = points };
            Map.Overlays[Math.Min(Math.Max(overlay, 0), Map.Overlays.Count - 1)].Items.Add(item);
            Map.CurrentItem = item;
            return item;
        }

        public void CreatePoint(double x, double y, double z, string symbol, double angle, int scale)
        {
            Store("Point", new List<double[]> { new[] { x, y } });
        }

        public void MoveTo(double x, double y, double z) => Map.Pending = new List<double[]> { new[] { x, y } };

        public void LineTo(double x, double y, double z) => Map.Pending.Add(new[] { x, y });

        public void StoreAsLine() => Store("Line", Map.Pending);
        #endregion

        #region lists, filters and loci
        private List<SisItem> List(string name)
        {
            if (!_app.Lists.TryGetValue(name, out var list)) _app.Lists[name] = list = new List<SisItem>();
            return list;
        }

        public void AddToList(string name) => List(name).Add(Current);

        public void OpenList(string name, int index) => Map.CurrentItem = List(name)[index];

        public void EmptyList(string name) => List(name).Clear();

        public int GetListSize(string name) => List(name).Count;

        /// <summary>"-Item +Link +Node": classes taken away (-) or let through (+), read in order.</summary>
        public void CreateClassTreeFilter(string name, string classes)
        {
            var rules = classes.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            _app.Filters[name] = item =>
            {
                bool pass = true;
                foreach (string rule in rules)
                    if (rule.Substring(1) == "Item" || rule.Substring(1) == item.Class) pass = rule[0] == '+';
                return pass;
            };
        }

        public void CreatePropertyFilter(string name, string expression)
        {
            var test = new Expression(expression);
            _app.Filters[name] = item => test.Test(p => ItemProp(item, p));
        }

        /// <summary>Mode 1: items that pass both filters.</summary>
        public void CombineFilter(string name, string filter1, string filter2, int mode)
        {
            var a = _app.Filters[filter1];
            var b = _app.Filters[filter2];
            _app.Filters[name] = mode == 1 ? (Func<SisItem, bool>)(i => a(i) && b(i)) : i => a(i) || b(i);
        }

        public void CreateListFromOverlay(int overlay, string list) => _app.Lists[list] = Map.Overlays[overlay].Items.ToList();

        public void SetListStr(string list, string name, string value) => List(list).ForEach(i => i.Props[name] = value);

        /// <summary>Mode 2: the items of both lists.</summary>
        public void CombineLists(string result, string list1, string list2, int mode)
        {
            _app.Lists[result] = List(list1).Union(List(list2)).ToList();
        }

        /// <summary>Deletes the list's items from the map.</summary>
        public void Delete(string list)
        {
            var items = List(list).ToList();
            Map.Overlays.ForEach(o => o.Items.RemoveAll(items.Contains));
            List(list).Clear();
        }

        public void CreateCircleLocus(string name, double x, double y, double radius)
        {
            _app.Loci[name] = item => item.Points.Count > 0 && Geometry.Closest(item.Points, x, y).Distance <= radius;
        }

        /// <summary>Items touching the circle are found whatever mode is asked for.</summary>
        public void ChangeLocusTestMode(string name, int mode, int mode2) { }

        private bool Passes(SisItem item, string filter, string locus)
        {
            return (string.IsNullOrEmpty(filter) || _app.Filters[filter](item)) && (string.IsNullOrEmpty(locus) || _app.Loci[locus](item));
        }

        /// <summary>Adds the items of every overlay that pass the filter and the locus to the list.</summary>
        public int Scan(string list, string mode, string filter, string locus)
        {
            var found = Map.Overlays.SelectMany(o => o.Items).Where(i => Passes(i, filter, locus)).ToList();
            List(list).AddRange(found);
            return found.Count;
        }

        public int ScanOverlay(string list, int overlay, string filter, string locus)
        {
            var found = Map.Overlays[overlay].Items.Where(i => Passes(i, filter, locus)).ToList();
            List(list).AddRange(found);
            return found.Count;
        }
        #endregion

        #region positions and extents
        /// <summary>The point of the current item nearest to (x, y) as "x,y,0", or "" beyond the radius.</summary>
        public string GetClosestPt(double x, double y, double radius)
        {
            var closest = Geometry.Closest(Current.Points, x, y);
            return closest.Distance <= radius ? Pos(closest.X, closest.Y) : "";
        }

        public static string Pos(double x, double y) => string.Format(CultureInfo.InvariantCulture, "{0},{1},0", x, y);

        public void SplitPos(ref double x, ref double y, ref double z, string pos)
        {
            var v = pos.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            x = v[0]; y = v[1]; z = v[2];
        }

        public void SplitExtent(ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2, string extent)
        {
            var v = extent.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            x1 = v[0]; y1 = v[1]; z1 = v[2]; x2 = v[3]; y2 = v[4]; z2 = v[5];
        }

        public static string Extent(IEnumerable<double[]> points)
        {
            var p = points.ToList();
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},0,{2},{3},0", p.Min(q => q[0]), p.Min(q => q[1]), p.Max(q => q[0]), p.Max(q => q[1]));
        }

        /// <summary>The extent of the current item.</summary>
        public string GetExtent() => Extent(Current.Points);

        public void SetViewExtent(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            Map.Window["_viewExtent$"] = Extent(new[] { new[] { x1, y1 }, new[] { x2, y2 } });
        }

        public void Redraw(int mode) { }
        #endregion

        #region schemas
        private List<string> _schema = new List<string>();

        /// <summary>Starts the schema of that name, or an empty one for "".</summary>
        public void LoadSchema(string name)
        {
            _schema = _app.Schemas.TryGetValue(name ?? "", out var columns) ? columns.ToList() : new List<string>();
        }

        public void InsertSchemaColumn(string name, int position) => _schema.Insert(Math.Min(position, _schema.Count), name);

        public void StoreSchema(string name) => _app.Schemas[name] = _schema.ToList();

        /// <summary>The overlay keeps the schema's columns in its "_schema$" property.</summary>
        public void SetOverlaySchema(int overlay, string name) => Map.Overlays[overlay].Props["_schema$"] = string.Join(" ", _app.Schemas[name]);
        #endregion

        #region routing
        public double MeasureRoute(double x1, double y1, double z1, double x2, double y2, double z2, string cost, string filter, string noGoLocus, int store)
        {
            var network = new Network(Links(filter, noGoLocus));
            var route = network.Route(x1, y1, x2, y2, double.MaxValue);
            if (route == null) throw new InvalidOperationException("No route found");
            if (store != 0) Store("Line", route.Item2);
            return route.Item1;
        }

        /// <summary>
        /// "(index,cost)" pairs, nearest first, from the list item at start to the other items of the
        /// list, each joined to the nearest link within the snap radius.
        /// </summary>
        public string MultiRoute(string list, int start, int maxCount, double maxCost, double snapRadius, string cost, string filter, string noGoLocus)
        {
            var items = List(list);
            var network = new Network(Links(filter, noGoLocus));
            var costs = network.CostsFrom(items[start].Points[0][0], items[start].Points[0][1], snapRadius);
            var pairs = new List<KeyValuePair<int, double>>();
            if (costs != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    double c = i == start ? 0 : network.CostTo(costs, items[i].Points[0][0], items[i].Points[0][1], snapRadius);
                    if (c <= maxCost) pairs.Add(new KeyValuePair<int, double>(i, c));
                }
            }
            return string.Concat(pairs.OrderBy(p => p.Value).Take(maxCount).Select(p => string.Format(CultureInfo.InvariantCulture, "({0},{1:0.###})", p.Key, p.Value)));
        }

        /// <summary>The links that pass the filter and do not cross the no-go locus of a loaded NOL.</summary>
        private List<List<double[]>> Links(string filter, string noGoLocus)
        {
            var areas = string.IsNullOrEmpty(noGoLocus) ? new List<List<double[]>>() :
                _app.Nols.SelectMany(n => n.Entries).Where(e => e.Type == "ALocus" && e.Name == noGoLocus).SelectMany(e => e.Items).Select(i => i.Points).ToList();
            return Map.Overlays.SelectMany(o => o.Items)
                .Where(i => i.Class == "Link" && Passes(i, filter, null) && !areas.Any(a => Geometry.Crosses(i.Points, a)))
                .Select(i => i.Points).ToList();
        }
        #endregion
    }

    // Printing: drawings, print templates and PDF export. No map is rendered: a drawing holds the
    // template's items in paper metres; its Photo items are map frames that keep the world centre
    // (_photoX#, _photoY#), the scale (_photoscale#: ground metres per paper metre) and the names of
    // the overlays they show (_photoOverlays$).
    public partial class MapManager
    {
        /// <summary>The current window is the one the next print template's photo items show.</summary>
        public void Compose() => _app.Composed = Map;

        /// <summary>A new, empty drawing window, made current.</summary>
        public void SwdNew()
        {
            var drawing = new SisMap();
            drawing.Window["_nDefaultOverlay&"] = 0;
            _app.Windows.Add(drawing);
            _app.Map = drawing;
        }

        public void SetViewPrj(string projection) => Map.Window["_viewPrj$"] = projection;

        /// <summary>Copies the items of the loaded print template into the current drawing, as drawn in the NOL.</summary>
        public void PlacePrintTemplate(string name, double x, double y)
        {
            var template = _app.Nols.SelectMany(n => n.Entries).FirstOrDefault(e => e.Type == "APrintTemplate" && e.Name == name);
            if (template == null) throw new ArgumentException("No print template " + name);
            if (Map.Overlays.Count == 0) CreateInternalOverlay(name, 0);
            var shown = _app.Composed == null ? "" : string.Join(", ", _app.Composed.Overlays
                .Where(o => !o.Props.TryGetValue("_status&", out object status) || Convert.ToInt32(status) != 0).Select(o => o.Name));
            foreach (var source in template.Items)
            {
                var item = new SisItem { Id = Map.NextId++, Class = source.Class, Points = source.Points.Select(p => (double[])p.Clone()).ToList(), Props = new Dictionary<string, object>(source.Props) };
                if (item.Class == "Photo") item.Props["_photoOverlays$"] = shown;
                Map.Overlays[0].Items.Add(item);
            }
        }

        public string GetDatasetExtent(int dataset) => Extent(Map.Overlays[dataset - 1].Items.SelectMany(i => i.Points));

        /// <summary>Closes the current window; the last one opened before it becomes current.</summary>
        public void SwdClose(int save)
        {
            _app.Windows.Remove(Map);
            _app.Map = _app.Windows.LastOrDefault();
        }

        /// <summary>Writes the current drawing in this stand-in's map format.</summary>
        public void SwdSaveAs(string path) => SisText.Write(path, Map.Overlays);

        /// <summary>
        /// A one-page PDF of the paper size asked for ("A4@300", "A3*@150": '*' is landscape), with
        /// each text item at its place and each photo item's frame, world centre, scale and overlays.
        /// </summary>
        public void ExportPdf(string path, string size, string options)
        {
            var paper = size.Split('@')[0];
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            var page = builder.AddPage((PageSize)Enum.Parse(typeof(PageSize), paper.TrimEnd('*')), !paper.EndsWith("*"));
            const double points = 72 / 0.0254;
            foreach (var item in Map.Overlays.SelectMany(o => o.Items))
            {
                double x = item.Points[0][0] * points, y = item.Points[0][1] * points;
                if (item.Class == "Text")
                {
                    string[] lines = Convert.ToString(ItemProp(item, "_text$") ?? "").Replace("\r", "").Split('\n');
                    for (int i = 0; i < lines.Length; i++) page.AddText(lines[i], 10, new PdfPoint(x, y - 11 * i), font);
                }
                else if (item.Class == "Photo")
                {
                    page.DrawRectangle(new PdfPoint(x, y), Convert.ToDouble(ItemProp(item, "_sx#")) * points, Convert.ToDouble(ItemProp(item, "_sy#")) * points);
                    page.AddText(string.Format(CultureInfo.InvariantCulture, "Centre {0:0}, {1:0}  Scale 1:{2:0}  Overlays: {3}",
                        ItemProp(item, "_photoX#") ?? 0.0, ItemProp(item, "_photoY#") ?? 0.0, ItemProp(item, "_photoscale#") ?? 1.0, ItemProp(item, "_photoOverlays$")), 8, new PdfPoint(x + 5, y + 5), font);
                }
            }
            foreach (Match option in Regex.Matches(options, "(\\w+)=\"([^\"]*)\""))
            {
                if (option.Groups[1].Value == "Title") builder.DocumentInformation.Title = option.Groups[2].Value;
                if (option.Groups[1].Value == "Author") builder.DocumentInformation.Author = option.Groups[2].Value;
            }
            File.WriteAllBytes(path.Replace('\\', Path.DirectorySeparatorChar), builder.Build());
        }

        public int GetNumWnd() => _app.Windows.Count;

        public void ActivateWnd(int index) => _app.Map = _app.Windows[index];

        /// <summary>The world position of a paper position in the current photo item.</summary>
        public string GetPhotoWorldPos(double x, double y)
        {
            var photo = Current;
            double centreX = (photo.Points.Min(p => p[0]) + photo.Points.Max(p => p[0])) / 2;
            double centreY = (photo.Points.Min(p => p[1]) + photo.Points.Max(p => p[1])) / 2;
            double scale = Convert.ToDouble(ItemProp(photo, "_photoscale#") ?? 1.0);
            return Pos(Convert.ToDouble(ItemProp(photo, "_photoX#") ?? 0.0) + (x - centreX) * scale,
                Convert.ToDouble(ItemProp(photo, "_photoY#") ?? 0.0) + (y - centreY) * scale);
        }

        public void SetPhotoWorldCentre(double x, double y, double z)
        {
            Current.Props["_photoX#"] = x;
            Current.Props["_photoY#"] = y;
        }
    }

    /// <summary>A map manager the plug-in holds while it edits the map.</summary>
    public class MapEditor : MapManager
    {
        public MapEditor(SisApplication app) : base(app) { }
    }
}
