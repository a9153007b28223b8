// Stand-in for the host GIS's map manager and map editor, the plug-in's way into the host. The
// host is not rebuilt: these are only the members the plug-in calls, doing their work plainly on
// the SisMap model. Object types in Get*/Set*(type, index, name): 0 the current item, 4 the
// window, 5 an overlay, 8 a loaded NOL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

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

        /// <summary>The names of every loaded NOL entry of the type, each followed by a tab.</summary>
        public string NolCatalog(string type, int sorted)
        {
            return string.Concat(_app.Nols.SelectMany(n => n.Entries).Where(e => e.Type == type).Select(e => e.Name + "\t"));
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
            if (!Map.Lists.TryGetValue(name, out var list)) Map.Lists[name] = list = new List<SisItem>();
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
            Map.Filters[name] = item =>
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
            Map.Filters[name] = item => test.Test(p => ItemProp(item, p));
        }

        /// <summary>Mode 1: items that pass both filters.</summary>
        public void CombineFilter(string name, string filter1, string filter2, int mode)
        {
            var a = Map.Filters[filter1];
            var b = Map.Filters[filter2];
            Map.Filters[name] = mode == 1 ? (Func<SisItem, bool>)(i => a(i) && b(i)) : i => a(i) || b(i);
        }

        public void CreateListFromOverlay(int overlay, string list) => Map.Lists[list] = Map.Overlays[overlay].Items.ToList();

        public void SetListStr(string list, string name, string value) => List(list).ForEach(i => i.Props[name] = value);

        /// <summary>Mode 2: the items of both lists.</summary>
        public void CombineLists(string result, string list1, string list2, int mode)
        {
            Map.Lists[result] = List(list1).Union(List(list2)).ToList();
        }

        /// <summary>Deletes the list's items from the map.</summary>
        public void Delete(string list)
        {
            var items = List(list).ToList();
            Map.Overlays.ForEach(o => o.Items.RemoveAll(items.Contains));
            items.Clear();
            List(list).Clear();
        }

        public void CreateCircleLocus(string name, double x, double y, double radius)
        {
            Map.Loci[name] = item => item.Points.Count > 0 && Geometry.Closest(item.Points, x, y).Distance <= radius;
        }

        /// <summary>Items touching the circle are found whatever mode is asked for.</summary>
        public void ChangeLocusTestMode(string name, int mode, int mode2) { }

        private bool Passes(SisItem item, string filter, string locus)
        {
            return (string.IsNullOrEmpty(filter) || Map.Filters[filter](item)) && (string.IsNullOrEmpty(locus) || Map.Loci[locus](item));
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
            _schema = Map.Schemas.TryGetValue(name ?? "", out var columns) ? columns.ToList() : new List<string>();
        }

        public void InsertSchemaColumn(string name, int position) => _schema.Insert(Math.Min(position, _schema.Count), name);

        public void StoreSchema(string name) => Map.Schemas[name] = _schema.ToList();

        /// <summary>The overlay keeps the schema's columns in its "_schema$" property.</summary>
        public void SetOverlaySchema(int overlay, string name) => Map.Overlays[overlay].Props["_schema$"] = string.Join(" ", Map.Schemas[name]);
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

    // Printing: drawings, print templates and PDF export.
    public partial class MapManager
    {
        public void Compose() => throw new NotImplementedException();
        public void SwdNew() => throw new NotImplementedException();
        public void SetViewPrj(string projection) => throw new NotImplementedException();
        public void PlacePrintTemplate(string name, double x, double y) => throw new NotImplementedException();
        public string GetDatasetExtent(int dataset) => throw new NotImplementedException();
        public void SwdClose(int save) => throw new NotImplementedException();
        public void SwdSaveAs(string path) => throw new NotImplementedException();
        public void ExportPdf(string path, string size, string options) => throw new NotImplementedException();
        public int GetNumWnd() => throw new NotImplementedException();
        public void ActivateWnd(int index) => throw new NotImplementedException();
        public string GetPhotoWorldPos(double x, double y) => throw new NotImplementedException();
        public void SetPhotoWorldCentre(double x, double y, double z) => throw new NotImplementedException();
    }

    /// <summary>A map manager the plug-in holds while it edits the map.</summary>
    public class MapEditor : MapManager
    {
        public MapEditor(SisApplication app) : base(app) { }
    }
}
