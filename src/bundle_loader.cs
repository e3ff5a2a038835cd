/*
 * Loads game assets and small config files from three sources (a remote update server, the
 * device's persistent-data folder and the app's streaming assets), then serves them by category
 * and id. initialize starts three loaders in parallel: ApkPackage for versioned bundles through
 * Unity's cache, UpdateIni for md5-checked patch bundles mirrored to persistent storage, and
 * UpdateEtc for raw byte files. initialize_wait then polls until all three report finished,
 * publishing progress to the static counters. Lookups go through __load, which tries Resources
 * "Default/" first, then the patch bundles, then the package bundles. The class also keeps the
 * per-player save XML and the sound options read from it, and feeds data tables from the "data"
 * bundle to their deserializers. All state is static, so initialize or initialize2 must run before
 * any Load* call.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using System.Security;
using Mono.Xml;
using UnityEngine;
using Object = UnityEngine.Object;

public class bundle_loader {
    /// <summary>
    /// Both version strings are baked into _HOST, so each game version and sub-version reads from
    /// its own folder on the update server.
    /// </summary>
    public static string _VER = "1.0.3.2";
    public static string _VER_A = "01g";
    /// <summary>
    /// Static initializers run once in textual order, so _VER and _VER_A are already set here;
    /// later assignments to them do not change _HOST.
    /// </summary>
    private static string _HOST = "https://update.example/tank/android/" + _VER + "/" + _VER_A;
    private static string _DIR = "assetbundle";
    private static Dictionary<string, int> fv;

    /// <summary>
    /// Holds patch bundles in two levels, category tag then id, each with the md5 from the manifest
    /// that delivered it, so a later manifest can skip files whose md5 is unchanged.
    /// </summary>
    private class UpdateIni {
        private string _update_host;
        private string _update_dir;
        private string _update_path;
        private string _update_ini;
        private string _host_path_ini;

        private Dictionary<string, UpdateTag> _data;
        private bool _isDone;

        /// <summary>
        /// The manifest URL is _HOST + "/assetbundle/UpdateOut/files.xml", and each bundle path in
        /// it is resolved against _update_path. Clear here only initializes the map, since _data is
        /// still null.
        /// </summary>
        public UpdateIni() {
            _update_host = bundle_loader._HOST;
            _update_dir = bundle_loader._DIR + "/UpdateOut";
            _update_path = _update_host + "/" + _update_dir;
            _update_ini = "files.xml";
            _host_path_ini = _update_path + "/" + _update_ini;

            Clear();
        }
        /// <summary>
        /// Unload(false) frees the bundle data but leaves objects already loaded from it alive.
        /// _isDone is reset too, so a cleared loader reads as unfinished until Start completes
        /// again.
        /// </summary>
        public void Clear()
        {
            if (_data != null)
                foreach (UpdateTag u_tag in _data.Values)
                    u_tag.Unload();
            _data = new Dictionary<string, UpdateTag>();
            _isDone = false;
        }
        public bool IsFinish() { return _isDone; }

        /// <summary>
        /// Tag and id are lowercased on both Push and lookup, which makes keys case-insensitive.
        /// Pushing an existing tag and id replaces that entry.
        /// </summary>
        public void Push(string tag, string id, string md5, AssetBundle ab) {
            tag = tag.ToLower();
            id = id.ToLower();
            if(!_data.ContainsKey(tag))
                _data[tag] = new UpdateTag();
            _data[tag].Push(id, md5, ab);
        }

        /// <summary>
        /// Returns the bundle's mainAsset, or null when the tag or id has never been pushed.
        /// </summary>
        public Object Get(string tag, string id)
        {
            tag = tag.ToLower();
            id = id.ToLower();

            UpdateTag u_tag;
            if (_data.TryGetValue(tag, out u_tag))
            {
                return u_tag.Get(id);
            }
            return null;
        }
        public Object GetSprite(string tag, string id)
        {
            tag = tag.ToLower();
            id = id.ToLower();

            UpdateTag u_tag;
            if (_data.TryGetValue(tag, out u_tag))
            {
                return u_tag.GetSprite(id);
            }
            return null;
        }

        /// <summary>
        /// A missing entry yields an empty string, so any non-empty md5 in the server manifest
        /// compares unequal and the file gets downloaded.
        /// </summary>
        public string GetMD5(string tag, string id )
        {
            tag = tag.ToLower();
            id = id.ToLower();

            UpdateTag u_tag;
            if (_data.TryGetValue(tag, out u_tag))
                return u_tag.GetMD5(id);
            return string.Empty;
        }
        /// <summary>
        /// Adds one to the static _downloadCount for every file element under every group of the
        /// manifest root, skipping groups with no children.
        /// </summary>
        void _cnt_persistent(SecurityElement x_root)
        {
            foreach (SecurityElement x_file in x_root.Children)
            {
                string tag_name = x_file.Tag;
                if (x_file.Children == null)
                    continue;

                foreach (SecurityElement file in x_file.Children)
                    bundle_loader._downloadCount++;
            }
        }
        /// <summary>
        /// Loads the bundles recorded in the locally cached manifest. Each group element's tag is
        /// the category, and each child has md5, id and path attributes. A file that cannot be read
        /// from persistent data comes back null and is skipped. A file whose bytes do not form a
        /// bundle is logged and skipped, so only usable bundles are pushed.
        /// </summary>
        void _pkg_persistent(SecurityElement x_root)
        {
            foreach (SecurityElement x_file in x_root.Children)
            {
                string tag_name = x_file.Tag;
                if (tag_name == "config") {
                    // The cached config version is kept so _pkg_server can decide whether the
                    // whole cache is stale.
                    _cfg_ver_local = x_file.Attribute("ver");
                }
                if (x_file.Children == null)
                    continue;

                foreach (SecurityElement file in x_file.Children)
                {
                    string f_md5 = file.Attribute("md5");
                    string f_id = file.Attribute("id");
                    string f_path = file.Attribute("path");

                    byte[] cur_b = bundle_loader.LoadFile(f_path);
                    if (cur_b != null)
                    {
                        Debug.Log(string.Format("_pkg_persistent {0}:{1}", f_id, f_path));
                        try
                        {
                            // Creates the bundle synchronously from the bytes already in memory,
                            // so the push that follows sees a ready bundle.
                            AssetBundle local_ab = AssetBundle.CreateFromMemoryImmediate(cur_b);
                            Push(tag_name, f_id, f_md5, local_ab);
                        }
                        catch {
                            Debug.LogWarning(string.Format("_pkg_persistent {0}:{1}", f_id, f_path));
                        }
                    }
                }
            }
        }
        private string _cfg_ver_local;
        private string _cfg_ver_server;
        /// <summary>
        /// Walks the server manifest in order. A config element whose ver differs from the cached
        /// one clears every bundle already pushed. That clear happens when the element is reached,
        /// so groups listed before it in the XML would be discarded. For each file, an md5 equal to
        /// the cached one means no download. Otherwise the file is fetched from _update_path,
        /// pushed and written to persistent data under the same relative path.
        /// </summary>
        IEnumerator _pkg_server(SecurityElement x_root)
        {
            foreach (SecurityElement x_file in x_root.Children) {
                string tag_name = x_file.Tag;
                if (tag_name == "config")
                {
                    _cfg_ver_server = x_file.Attribute("ver");
                    if( _cfg_ver_local != _cfg_ver_server )
                        Clear();

                }
                if (x_file.Children == null)
                    continue;

                foreach ( SecurityElement file in x_file.Children ) {
                    string f_md5 = file.Attribute("md5");
                    string f_id = file.Attribute("id");
                    string f_path = file.Attribute("path");

                    // After a version mismatch, Clear has emptied the map, GetMD5 returns empty
                    // and every file is fetched again.
                    if (f_md5 == GetMD5(tag_name, f_id))
                        continue;

                    string h_path = _update_path + "/" + f_path;
                    WWW www = new WWW(h_path);
                    while (!www.isDone)
                        yield return www;

                    // On a failed download or unusable data, the old cached copy is deleted so a
                    // later start does not load a file the manifest no longer vouches for. The
                    // entry pushed from cache, if any, stays in memory for this session.
                    if (!string.IsNullOrEmpty(www.error) || www.assetBundle == null)
                    {
                        bundle_loader.DeleteFile(f_path);
                        continue;
                    }

                    Debug.Log(string.Format("_pkg_server {0}:{1}", f_id, f_path));
                    Push(tag_name, f_id, f_md5, www.assetBundle);
                    // Mirroring the bytes to the same relative path is what lets _pkg_persistent
                    // find the file by its manifest path on the next launch.
                    bundle_loader.CreateFile(f_path, www.bytes);
                }
            }
        }
        /// <summary>
        /// The local manifest is read first, so cached bundles and their md5s are in place before
        /// the server manifest is compared against them. The server manifest is saved only after
        /// every download has finished, so an interrupted update leaves the previous manifest in
        /// place. If the server manifest cannot be fetched, loading finishes with only the cached
        /// bundles.
        /// </summary>
        public IEnumerator Start(MonoBehaviour prant)
        {
            byte[] cur_p = bundle_loader.LoadFile(_update_ini);
            if (cur_p != null)
            {
                try
                {
                    SecurityParser cur_ser = new SecurityParser();
                    cur_ser.LoadXml(bundle_loader.bytes_to_string(cur_p));
                    _pkg_persistent(cur_ser.ToXml());
                }
                catch {
                    // A corrupt cached manifest drops everything loaded so far, and the server
                    // pass then treats every file as new.
                    Clear();
                }
            }
            string ini_name= _host_path_ini;
            WWW ini_w = new WWW(ini_name);
            while (!ini_w.isDone)
                yield return ini_w;

            if (!string.IsNullOrEmpty(ini_w.error))
            {
                Debug.Log(ini_w.error);
                _isDone = true;
                yield break;
            }

            SecurityParser ini_ser = new SecurityParser();
            ini_ser.LoadXml(bundle_loader.bytes_to_string(ini_w.bytes));
            yield return prant.StartCoroutine(_pkg_server(ini_ser.ToXml()));
            // Saved after _pkg_server, so the stored md5s match files that were actually written.
            bundle_loader.CreateFile(_update_ini, ini_w.bytes);
            _isDone = true;
        }
    }

    /// <summary>
    /// Downloads the small raw files listed in assetbundle/etc/files.xml. Each file is keyed by its
    /// element's tag and kept as bytes. Files that fail to download are simply absent from _data,
    /// and _isDone is set even when the manifest itself fails.
    /// </summary>
    private class UpdateEtc
    {
        private string _update_host;
        private string _update_dir;
        private string _update_path;

        public SecurityElement _files;
        public Dictionary<string, byte[]> _data;
        private bool _isDone;
 
        public UpdateEtc()
        {
            _data = new Dictionary<string, byte[]>();
            _isDone = false;
        }
        public bool IsFinish() { return _isDone; }
        /// <summary>
        /// Stores the bytes only on success, so readers must check for the key.
        /// </summary>
        IEnumerator Load(string id, string path)
        {
            string download_path = _update_path + "/" + path;
            WWW www = new WWW(download_path);
            while (!www.isDone)
                yield return www;

            if (string.IsNullOrEmpty(www.error))
                _data[id] = www.bytes;
        }
        /// <summary>
        /// Paths are built here rather than in the constructor, so _update_path is unset until
        /// Start runs.
        /// </summary>
        public IEnumerator Start(MonoBehaviour prant)
        {
            _update_host = bundle_loader._HOST;
            _update_dir = bundle_loader._DIR + "/etc";
            _update_path = _update_host + "/" + _update_dir;
            string _file_gameboard = "files.xml";
            string _path_gameboard = _update_path + "/" + _file_gameboard;

            WWW _www = new WWW(_path_gameboard);
            while (!_www.isDone)
                yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                SecurityParser _ser = new SecurityParser();
                _ser.LoadXml(bundle_loader.bytes_to_string(_www.bytes));
                _files = _ser.ToXml();

                if (_files.Children != null)
                {
                    foreach (SecurityElement file in _files.Children)
                    {
                        string path = file.Attribute("path");
                        // Files are fetched one after another, each waiting for the previous one
                        // to finish.
                        yield return prant.StartCoroutine(Load(file.Tag, path));
                    }
                }
            }
            _isDone = true;
        }
    }

    /// <summary>
    /// Fetches the per-server config at sdir/&lt;server_name&gt;/files.xml and keeps its acts,
    /// files and main sections. Downloads in the files section are kept as WWW objects, so callers
    /// can read them as a texture or in another form.
    /// </summary>
    public class ServerEtc
    {
        private string _update_host;
        private string _update_dir;
        private string _update_path;

        public SecurityElement _files;
        public Dictionary<string, WWW> _data;

        public SecurityElement _acts;
        public SecurityElement _main;
        

        public ServerEtc()
        {
            _data = new Dictionary<string, WWW>();
        }
        public WWW Get(string id)
        {
            if (_files == null)
                return null;

            if (_data.ContainsKey(id))
                return _data[id];

            if (_files.Children != null)
            {
                foreach (SecurityElement file in _files.Children)
                {
                    string tag = file.Tag;
                    if (id != tag)
                        continue;

                    string re_id = file.Attribute("ref");
                    if (string.IsNullOrEmpty(re_id))
                        return null;

                    return Get(re_id);
                }
            }
            return null;
        }
        /// <summary>
        /// Keeps the WWW only when it finished without error, so a failed file falls through to the
        /// ref lookup or to null in Get.
        /// </summary>
        IEnumerator Load(string id, string path)
        {
            string download_path = _update_path + "/" + path;
            WWW www = new WWW(download_path);
            while (!www.isDone)
                yield return www;

            if (string.IsNullOrEmpty(www.error))
                _data[id] = www;
        }
        /// <summary>
        /// If the manifest request fails, _files stays null and Get returns null for every id.
        /// </summary>
        public IEnumerator Start(MonoBehaviour prant, string server_name)
        {
            _update_host = bundle_loader._HOST;

            // get files.xml
            _update_dir = "sdir/"+server_name;
            _update_path = _update_host + "/" + _update_dir;
            string _file_xml = _update_path + "/files.xml";

            WWW xml_w = new WWW(_file_xml);
            while (!xml_w.isDone)
                yield return xml_w;

            if (!string.IsNullOrEmpty(xml_w.error))
                yield break;

            SecurityParser xml_ser = new SecurityParser();
            xml_ser.LoadXml(bundle_loader.bytes_to_string(xml_w.bytes));

            SecurityElement xml_root = xml_ser.ToXml();
            _acts = game_global.XmlGetChild(xml_root, "acts");
            _files = game_global.XmlGetChild(xml_root, "files");
            _main = game_global.XmlGetChild(xml_root, "main");

            if (_files.Children == null)
                yield break;

            // Entries without a path are not downloaded; Get can still reach them through their
            // ref attribute.
            foreach (SecurityElement file in _files.Children)
            {
                string path = file.Attribute("path");
                if (string.IsNullOrEmpty(path))
                    continue;

                yield return prant.StartCoroutine(Load(file.Tag, path));
            }
        }
    }

    /// <summary>
    /// Progress figures for a loading screen. initialize_wait copies them from ApkPackage, where
    /// the count is the number of bundles and the current value is the sum of their 0-to-1
    /// progress.
    /// </summary>
    public static float _downloadCount = 0;
    public static float _downloadCurr = 0;
    /// <summary>
    /// One patch bundle and the manifest md5 it was delivered under.
    /// </summary>
    private class UpdateBundle
    {
        public string md5;
        public AssetBundle data;
    }
    /// <summary>
    /// The id-to-bundle map for a single category inside UpdateIni.
    /// </summary>
    private class UpdateTag
    {
        private Dictionary<string, UpdateBundle> _data;
        public UpdateTag()
        {
            _data = new Dictionary<string, UpdateBundle>();
        }
        /// <summary>
        /// Unload(false) keeps any objects already taken from the bundles usable.
        /// </summary>
        public void Unload()
        {
            foreach (UpdateBundle ub in _data.Values)
                if (ub.data != null)
                    ub.data.Unload(false);
        }
        public void Push(string id, string md5, AssetBundle ab) {
            UpdateBundle ub = new UpdateBundle();
            ub.md5 = md5;
            ub.data = ab;
            _data[id] = ub;
        }

        public Object Get(string id)
        {
            UpdateBundle ub;
            if (_data.TryGetValue(id, out ub))
                return ub.data.mainAsset;
            return null;
        }
        /// <summary>
        /// Loads the sprite whose asset name equals the id, which is already lowercased by
        /// UpdateIni.
        /// </summary>
        public Sprite GetSprite(string id)
        {
            UpdateBundle ub;
            if (_data.TryGetValue(id, out ub))
                return ub.data.LoadAsset<Sprite>(id);
            return null;
        }

        public string GetMD5(string id)
        {
            UpdateBundle ub;
            if (_data.TryGetValue(id, out ub))
                return ub.md5;
            return string.Empty;
        }

    }

    /// <summary>
    /// Load state of one ApkPackage bundle. ab stays null until the bundle has finished loading,
    /// which is what IsFinish checks, and progress holds the last WWW progress value between 0 and
    /// 1.
    /// </summary>
    private class bundle_w
    {
        public int total_bytes;
        public int curr_bytes;
        public AssetBundle ab;
        public float progress;
        public bool error;
        public bundle_w()
        {
            error = false;
        }
    }
    /// <summary>
    /// Loads the bundles named in two assetbundle.xml manifests, one on the server under
    /// assetbundle/catch and one in streaming assets under Android. Each child's tag is the
    /// bundle's file name and its ver attribute a whole number. Each bundle is loaded from
    /// whichever side has the higher version, through Unity's versioned cache.
    /// </summary>
    private class ApkPackage
    {
        private string _update_host;
        private string _update_dir;
        private string _update_path;
        private string _update_ini;
        private string _host_path_ini;

        private Dictionary<string, bundle_w> _data;
        private int _download_cnt;

        public ApkPackage()
        {
            _update_host = bundle_loader._HOST;
            _update_dir = bundle_loader._DIR + "/catch";
            _update_path = _update_host + "/" + _update_dir;
            _update_ini = "assetbundle.xml";
            _host_path_ini = _update_path + "/" + _update_ini;
            _data = new Dictionary<string, bundle_w>();
            _download_cnt = 0;
        }
        /// <summary>
        /// For example, "ui" becomes streamingAssetsPath + "/Android/ui"; callers add the
        /// extension.
        /// </summary>
        private string streamingAsset_path(string path)
        {
            string ss = string.Empty;
            ss = Application.streamingAssetsPath + "/Android/";
            ss += path;
            return ss;
        }
        /// <summary>
        /// Counts registered bundles, not finished ones.
        /// </summary>
        public float DownloadCount()
        {
            return _data.Count;
        }
        /// <summary>
        /// Sums per-bundle progress. With three bundles at 1, 0.5 and 0, this returns 1.5 against a
        /// count of 3.
        /// </summary>
        public float DownloadCurr()
        {
            float curr = 0.0f;
            foreach (KeyValuePair<string, bundle_w> pkv in _data)
                curr += pkv.Value.progress;

            return curr;
        }
        /// <summary>
        /// A bundle error makes this report finished, so waiting loops stop instead of spinning. An
        /// empty map means the manifests are not parsed yet, so it reports unfinished. Otherwise
        /// every registered bundle must have its AssetBundle set.
        /// </summary>
        public bool IsFinish()
        {
            if ((game_global._error & game_global._ERROR_BUNDLE) != 0)
                return true;
            if (_data.Count == 0)
                return false;

            foreach (KeyValuePair<string, bundle_w> pkv in _data)
            {
                if (pkv.Value.ab == null)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Picks the source by version. With local 3 and server 5, the bundle comes from the server
        /// URL with cache version 5. With local 5 and server 5, it comes from streaming assets with
        /// version 5. LoadFromCacheOrDownload reuses a cached copy stored for the same URL and
        /// version. The bundle must already be registered in _data, because progress is written to
        /// that entry on every frame.
        /// </summary>
        public IEnumerator Load(string path, int server_ver, int local_ver)
        {
            string download_path = null;
            int ver = 12;
            if (local_ver >= server_ver)
            {
                download_path = streamingAsset_path(path);
                download_path += ".assetbundle";
                ver = local_ver;
            }
            else
            {
                download_path = _update_path + "/" + path;
                download_path += ".assetbundle";
                ver = server_ver;
            }
            Debug.Log(string.Format("load url = {0}, ver={1}", download_path, ver));

            WWW www = WWW.LoadFromCacheOrDownload(download_path, ver);
            while (!www.isDone)
            {
                _data[path].progress = www.progress;
                yield return new WaitForEndOfFrame();
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                // Any bundle failure sets the shared error flag, which ends IsFinish and, in the
                // server-only case, the remaining loads.
                game_global._error |= game_global._ERROR_BUNDLE;
                yield break;
            }
            
            if (!_data.ContainsKey(path))
            {
                Debug.LogError("load assetbundle error, key found! " + path);
                yield break;
            }

            _data[path].ab = www.assetBundle;
            _download_cnt++;
        }
        /// <summary>
        /// Clears Unity's entire download cache, then loads one bundle straight from streaming
        /// assets with version 0 and registers it if it is not yet in _data.
        /// </summary>
        public IEnumerator LoadLocal(string path)
        {
            Caching.CleanCache();
            string download_path = null;

            download_path = streamingAsset_path(path);
            download_path += ".assetbundle";
            Debug.Log(string.Format("load url = {0}, ver={1}", download_path, 0));
            WWW www = WWW.LoadFromCacheOrDownload(download_path, 0);
            while (!www.isDone)
            {
                yield return www;
            }
            if (!_data.ContainsKey(path))
            {
                _data.Add(path, new bundle_w());
            }
            _data[path].ab = www.assetBundle;
            _download_cnt++;
        }
        /// <summary>
        /// Both manifests are fetched one after the other, then one of four cases applies. Both
        /// failing sets the error flag. Both present compares versions for each entry in the server
        /// list. Only the server list loads every entry from the server. Only the local list loads
        /// every entry from streaming assets.
        /// </summary>
        public IEnumerator Start(MonoBehaviour prant)
        {
            string assetbundle_xml_path = _host_path_ini;
            WWW www_net = new WWW(assetbundle_xml_path);
            while (!www_net.isDone)
                yield return www_net;

            assetbundle_xml_path = streamingAsset_path("assetbundle");
            assetbundle_xml_path += ".xml";
            WWW www_local = new WWW(assetbundle_xml_path);
            while (!www_local.isDone)
                yield return www_local;

            if (!string.IsNullOrEmpty(www_net.error) && !string.IsNullOrEmpty(www_local.error))
            {
                game_global._error |= game_global._ERROR_BUNDLE;
                yield break;
            }

            if (string.IsNullOrEmpty(www_net.error) && string.IsNullOrEmpty(www_local.error))
            {
                SecurityParser parser_net = new SecurityParser();
                parser_net.LoadXml(bundle_loader.bytes_to_string(www_net.bytes));
                SecurityElement xml_net = parser_net.ToXml();

                SecurityParser parser_local = new SecurityParser();
                parser_local.LoadXml(bundle_loader.bytes_to_string(www_local.bytes));
                SecurityElement xml_local = parser_local.ToXml();

                // Every bundle is registered before any loads start, so DownloadCount shows the
                // full total at once and IsFinish stays false until the last bundle is in. A
                // repeated tag makes Add throw.
                for (int i = 0; i < xml_net.Children.Count; i++)
                {
                    SecurityElement file = (SecurityElement)xml_net.Children[i];
                    string tag = file.Tag;
                    _data.Add(tag, new bundle_w());
                }

                for (int i = 0; i < xml_net.Children.Count; i++)
                {
                    SecurityElement server_file = (SecurityElement)xml_net.Children[i];
                    string tag = server_file.Tag;

                    // A bundle missing from the local manifest counts as version 0, so any
                    // positive server version downloads it.
                    SecurityElement local_file = game_global.XmlGetChild(xml_local, tag);
                    if (local_file == null)
                    {
                        local_file = new SecurityElement(tag);
                        local_file.AddAttribute("ver", "0");
                    }
                    // int.Parse throws on a missing or non-numeric ver, which ends this coroutine
                    // before the remaining bundles load.
                    int server_ver = int.Parse(server_file.Attribute("ver"));
                    int local_ver = int.Parse(local_file.Attribute("ver"));
                    yield return prant.StartCoroutine(Load(tag, server_ver, local_ver));
                }
            }
            else if (string.IsNullOrEmpty(www_net.error) )
            {
                SecurityParser parser_net = new SecurityParser();
                parser_net.LoadXml(bundle_loader.bytes_to_string(www_net.bytes));
                SecurityElement xml_net = parser_net.ToXml();

                for (int i = 0; i < xml_net.Children.Count; i++)
                {
                    SecurityElement file = (SecurityElement)xml_net.Children[i];
                    string tag = file.Tag;
                    _data.Add(tag, new bundle_w());
                }
                for (int i = 0; i < xml_net.Children.Count; i++)
                {
                    SecurityElement server_file = (SecurityElement)xml_net.Children[i];
                    string tag = server_file.Tag;
                    int server_ver = int.Parse(server_file.Attribute("ver"));
                    // With no local manifest, local version 0 sends every bundle whose server
                    // version is above 0 to the server.
                    int local_ver = 0;
                    yield return prant.StartCoroutine(Load(tag, server_ver, local_ver));
                    if ((game_global._error & game_global._ERROR_BUNDLE) != 0)
                        break;
                }
            }
            else if ( string.IsNullOrEmpty(www_local.error))
            {
                SecurityParser parser_local = new SecurityParser();
                parser_local.LoadXml(bundle_loader.bytes_to_string(www_local.bytes));
                SecurityElement xml_local = parser_local.ToXml();

                for (int i = 0; i < xml_local.Children.Count; i++)
                {
                    SecurityElement file = (SecurityElement)xml_local.Children[i];
                    string tag = file.Tag;
                    _data.Add(tag, new bundle_w());
                }
                for (int i = 0; i < xml_local.Children.Count; i++)
                {
                    SecurityElement server_file = (SecurityElement)xml_local.Children[i];
                    string tag = server_file.Tag;
                    // With server version 0, the test local_ver >= server_ver holds for any
                    // non-negative local version, so bundles come from streaming assets.
                    int server_ver = 0;
                    int local_ver = int.Parse(server_file.Attribute("ver"));
                    yield return prant.StartCoroutine(Load(tag, server_ver, local_ver));
                }

            }
        }
        /// <summary>
        /// Only the tag is lowercased; the id reaches LoadAsset as given. The bundle's ab is null
        /// until it has loaded, so callers must wait for loading to finish.
        /// </summary>
        public Object Get(string tag, string id)
        {
            tag = tag.ToLower();

            bundle_w ab_w;
            if (_data.TryGetValue(tag, out ab_w))
                return ab_w.ab.LoadAsset(id);
            return null;
        }
        public Object GetSprite(string tag, string id)
        {
            tag = tag.ToLower();

            bundle_w ab_w;
            if (_data.TryGetValue(tag, out ab_w))
                return ab_w.ab.LoadAsset<Sprite>(id);
            return null;
        }

        /// <summary>
        /// Returns the raw bundle so callers can enumerate everything in it.
        /// </summary>
        public AssetBundle GetAssetBundle(string tag)
        {
            tag = tag.ToLower();

            bundle_w ab_w;
            if (_data.TryGetValue(tag, out ab_w))
                return ab_w.ab;
            return null;
        }

    }

    /// <summary>
    /// Created by initialize, or only _apk_pkg by initialize2, and shared by every static loader
    /// below.
    /// </summary>
    private static UpdateIni _update_pkg;
    private static ApkPackage _apk_pkg;
    private static UpdateEtc _update_etc;

    public static ServerEtc _server_etc;

    /// <summary>
    /// Indexes the dictionary directly, so an id that was not downloaded throws
    /// KeyNotFoundException.
    /// </summary>
    public static byte[] GetWWWEtc(string id)
    {
        return _update_etc._data[id];
    }

    /// <summary>
    /// Per-player save data as two XML roots. _teach is built from PlayerData._teachdata and sent
    /// through NetManage on save. _data is read from and written to a file in persistent data.
    /// </summary>
    private class LocalSave
    {
        public SecurityElement _data;
        public SecurityElement _teach;
        public LocalSave()
        {
            _data = new SecurityElement("data");
            _teach = new SecurityElement("teach");
        }
        /// <summary>
        /// The file name combines PlayerData.DB_id and the GUID, so each player identity gets its
        /// own save file.
        /// </summary>
        public string Name()
        {
            return string.Format("save_{0}_{1}.xml", PlayerData.DB_id, (PlayerData.Init().GUID));
        }
        /// <summary>
        /// With no save file, _data stays the empty "data" root from the constructor.
        /// </summary>
        public void Start()
        {
            if (PlayerData._teachdata != null && PlayerData._teachdata.Length > 0)
            {
                string str = bundle_loader.bytes_to_string(PlayerData._teachdata);
                SecurityParser ser = new SecurityParser();
                ser.LoadXml(str);
                _teach = ser.ToXml();
            }
            byte[] bytes = bundle_loader.LoadFile(Name());
            if (bytes == null)
                return;

            SecurityParser parser = new SecurityParser();
            parser.LoadXml( bundle_loader.bytes_to_string(bytes));
            _data = parser.ToXml();
        }
        /// <summary>
        /// Sends the _teach XML as UTF-8 bytes, then rewrites the local file with the serialized
        /// _data.
        /// </summary>
        public void Save()
        {
            NetManage.Init().SendMsg_002_021(null, bundle_loader.string_to_byte(_teach.ToString()));
            CreateFile(Name(), Extension.ToByteArray(_data.ToString()));
        }
        /// <summary>
        /// Get-or-create: the teach tag returns _teach; any other tag returns the first matching
        /// child of _data, or appends a new empty child. Added children become part of _data, so
        /// they are written on the next Save. For example, the first Get("opt") creates
        /// &lt;opt/&gt;.
        /// </summary>
        public SecurityElement Get(string tag)
        {
            if (tag == _teach.Tag)
                return _teach;
            if (_data.Children == null)
            {
                SecurityElement child = new SecurityElement(tag);
                _data.AddChild(child);
                return child;
            }
            foreach (SecurityElement _node in _data.Children)
            {
                if (_node.Tag == tag)
                    return _node;
            }
            {
                SecurityElement child = new SecurityElement(tag);
                _data.AddChild(child);
                return child;
            }
        }
    }

    ////////////////////////////////////////////////////////////////////
    private static byte[] LoadFile(string name)
    {
        // Reads relative to persistentDataPath. Any exception, a missing file included, gives
        // null, which callers take to mean there is no cached copy.
        byte[] b;
        try
        {
            b = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + name);
        }
        catch 
        {
            return null;
        }
        return b;
    }
    /// <summary>
    /// Errors are swallowed, so deleting a file that does not exist is harmless.
    /// </summary>
    private static void DeleteFile(string name)
    {
        try
        {
            System.IO.File.Delete(Application.persistentDataPath + "/" + name);
        }
        catch 
        {
        }
    }
    /// <summary>
    /// Deletes any old file, then creates the parent directory so nested names such as "dir/file"
    /// work. Failure to create the directory is ignored, but an exception from WriteAllBytes
    /// reaches the caller.
    /// </summary>
    private static void CreateFile(string name, byte[] info)
    {
        DeleteFile(name);
        string file_name = Application.persistentDataPath + "/" + name;
        string path = Path.GetDirectoryName(file_name);
        try
        {
            Directory.CreateDirectory(path);
        }
        catch 
        {
        }
        System.IO.File.WriteAllBytes(file_name, info);
    }
    /// <summary>
    /// Maps each byte to the char with the same code, from 0 to 255, one to one.
    /// </summary>
    static char[] bytes_to_chars(byte[] b_)
    {
        char[] chars = new char[b_.Length];
        for (int i = 0; i < b_.Length; i++)
        {
            byte b = b_[i];
            chars[i] = System.Convert.ToChar(b);
        }
        return chars;
    }
    /// <summary>
    /// Convert.ToByte throws OverflowException for any char above 255.
    /// </summary>
    static byte[] chars_to_bytes(char[] s)
    {
        byte[] bytes = new byte[s.Length];
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            bytes[i] = System.Convert.ToByte(c);
        }
        return bytes;
    }
    /// <summary>
    /// Manifests, saves and text files are decoded as UTF-8.
    /// </summary>
    private static string bytes_to_string(byte[] b)
    {
        string s = System.Text.Encoding.UTF8.GetString(b);
        return s;
    }
    private static byte[] string_to_byte(string s)
    {
        return System.Text.Encoding.UTF8.GetBytes(s);
    }
    /// <summary>
    /// Prefers the board_post file downloaded by UpdateEtc. Otherwise it falls back to the
    /// "board_post" asset through LoadEtc and reads it as text. Returns empty when UpdateEtc was
    /// never created.
    /// </summary>
    public static string GetGameBoard()
    {
        if (_update_etc == null)
            return string.Empty;

        if (_update_etc._data.ContainsKey("board_post"))
        {
            string s = bytes_to_string(_update_etc._data["board_post"]);
            return s;
        }
        else
        {
            TextAsset asset = (TextAsset)LoadEtc("board_post");
            return asset.text;
        }


    }

    ////////////////////////////////////////////////////////////////////
    public static Object LoadDefault(string id)
    {
        string s = "Default/" + id;
        return Resources.Load(s);
    }
    /// <summary>
    /// Tries sources in order of priority. For example, __load("ui", "UI_Main") tries Resources
    /// "Default/ui/UI_Main", then patch tag "ui" with id "ui_main", then the package bundle "ui"
    /// with asset "UI_Main". The patch step is skipped when UpdateIni was never created, which
    /// happens after initialize2.
    /// </summary>
    private static Object __load(string assetbundle, string id)
    {
        Object o = LoadDefault(assetbundle + "/" + id);
        if (o != null)
            return o;

        o = _update_pkg == null ? null : _update_pkg.Get(assetbundle, id);
        if (o != null)
            return o;

        o = _apk_pkg.Get(assetbundle, id);
        if (o != null)
            return o;

        return null;
    }
    /// <summary>
    /// Same search as __load, but asking both bundle sources for a Sprite typed asset.
    /// </summary>
    private static Object __load_sprite(string assetbundle, string id)
    {
        Object o = LoadDefault(assetbundle + "/" + id);
        if (o != null)
            return o;

        o = _update_pkg.GetSprite(assetbundle, id);
        if (o != null)
            return o;

        o = _apk_pkg.GetSprite(assetbundle, id);
        if (o != null)
            return o;

        return null;
    }

    /// <summary>
    /// A comma list picks one entry at random. With "a,b,c", Random.Range(0, 3) returns 0, 1 or 2
    /// because the integer maximum is exclusive.
    /// </summary>
    public static Object LoadSound(string id)
    {
        if (string.IsNullOrEmpty(id))
            return null;

        string[] array = id.Split(',');
        if (array.Length == 1)
            return __load("sound", id);

        int ni = UnityEngine.Random.Range(0, array.Length);
        return __load("sound", array[ni]);
    }
    /// <summary>
    /// The asset id joins the two parts with a hyphen, for example "t1" and "s2" give "t1-s2".
    /// </summary>
    public static Object LoadTank(string id, string sken)
    {
        return __load("tank", id + "-" + sken);
    }
    /// <summary>
    /// Per-server downloads override bundled ones and are returned as a texture. _server_etc must
    /// be assigned before this is called, since it is dereferenced.
    /// </summary>
    public static Object LoadEtc(string id)
    {
        WWW www = _server_etc.Get(id);
        if (www != null)
            return www.texture;

        return __load("etc", id);
    }
    public static Object LoadMap_Texture(string id)
    {
        return __load("map", id);
    }
    public static Object LoadMap(string id)
    {
        return __load_sprite("map", id);
    }
    /// <summary>
    /// NPC and atlas assets are stored with an "_a" suffix on the id.
    /// </summary>
    public static Object LoadNpc(string id)
    {
        return __load("npc", id + "_a");
    }
    /// <summary>
    /// Reads from the same "data" category as LoadData.
    /// </summary>
    public static Object LoadLua(string id)
    {
        return __load("data", id);
    }
    public static Object LoadAtlas(string id)
    {
        return __load("atlas", id + "_a");
    }
    public static Object LoadEffect(string id)
    {
        return __load("effect", id);
    }
    public static Object LoadUI(string id)
    {
        return __load("ui", id);
    }
    public static Object LoadData(string id)
    {
        return __load("data", id);
    }
    /// <summary>
    /// Save does nothing until ReadLocal has created _save, but LoadSave dereferences it and needs
    /// ReadLocal first.
    /// </summary>
    private static LocalSave _save;
    public static void Save()
    {
        if (_save == null)
            return;
        _save.Save();
    }
    public static SecurityElement LoadSave(string id)
    {
        return _save.Get(id);
    }
    /// <summary>
    /// Loads the player's save, then builds the teach and tip objects and reads the sound options
    /// from the "opt" node. A missing or empty option defaults to "1", meaning on, and any other
    /// value means off. apply_opt then applies the flags to the game.
    /// </summary>
    public static void ReadLocal()
    {
        _save = new LocalSave();
        _save.Start();

        game_global._teach = new game_teach();
        game_global._tip = new game_tip();

        SecurityElement opt = bundle_loader.LoadSave("opt");
        string bgm = opt.Attribute("sound_bgm");
        if (bgm == null || bgm == string.Empty)
            bgm = "1";
        game_global._opt_sound_bgm = bgm == "1" ? true : false;

        string effect = opt.Attribute("sound_effect");
        if (effect == null || effect == string.Empty)
            effect = "1";
        game_global._opt_sound_effect = effect == "1" ? true : false;

        game_global.apply_opt();
    }

    /// <summary>
    /// Stores a file as UTF-8 relative to persistent data.
    /// </summary>
    public static void SaveFile(string fname, string s)
    {
        CreateFile(fname, string_to_byte(s));
    }
    /// <summary>
    /// Returns an empty string when the file is absent or unreadable.
    /// </summary>
    public static string ReadFile(string fname)
    {
        byte[] b = LoadFile(fname);
        if (b == null)
            return string.Empty;
        return bytes_to_string(b);
    }
    /////////////////////////////////////////////////////////////////////////////
    // 以下是初始化
    public static void attach_to_uiManager(int v)
    {
        switch (v)
        {
            case 0:
                UIManage.Instantiate_("UI_Login", bundle_loader.LoadUI("UI_Login"));
                break;
            case 1:
                UIManage.Instantiate_("UI_Menu", bundle_loader.LoadUI("UI_Menu"));
                UIManage.Instantiate_("UI_Fight", bundle_loader.LoadUI("UI_Fight"));
                UIManage.Instantiate_("UI_Flog", bundle_loader.LoadUI("UI_Flog"));
                UIManage.Instantiate_("UI_Backpack", bundle_loader.LoadUI("UI_Backpack"));
                UIManage.Instantiate_("UI_Msgbox", bundle_loader.LoadUI("UI_Msgbox"));
                UIManage.Instantiate_("UI_Equip", bundle_loader.LoadUI("UI_Equip"));
                UIManage.Instantiate_("UI_Skill", bundle_loader.LoadUI("UI_Skill"));
                UIManage.Instantiate_("UI_Mercenary", bundle_loader.LoadUI("UI_Mercenary"));
                UIManage.Instantiate_("UI_Main", bundle_loader.LoadUI("UI_Main"));
                break;


        }

    }
    /// <summary>
    /// Creates a table object and hands it the TextAsset's bytes. Nothing here keeps the instance,
    /// so Deserialize has to store the data wherever it is read.
    /// </summary>
    static void LoadFile<TValue>(Object a) where TValue : DataType.BaseData, new()
    {
        TValue v = new TValue();
        v.Deserialize(((TextAsset)a).bytes);
    }
    /// <summary>
    /// Walks every asset in the package "data" bundle and picks the deserializer by the lowercased
    /// asset name. Unknown names are ignored. The gift table is routed to GiftMgr, which is
    /// initialized first. The bundle must be loaded before this runs, as initialize2 ensures.
    /// </summary>
    public static void attach_to_dataManager()
    {

        string _tag = "data";
        AssetBundle assetbundle = _apk_pkg.GetAssetBundle(_tag);
        foreach (Object a in assetbundle.LoadAllAssets())
        {
            switch (a.name.ToLower())
            {
                case "equip_main":
                    LoadFile<Equip_Main>(a);
                    break;
                case "buff_main":
                    LoadFile<Buff_Main>(a);
                    break;
                case "skill_main":
                    LoadFile<Skill_Main>(a);
                    break;
                case "map_main":
                    LoadFile<Map_Main>(a);
                    break;
                case "mob_main":
                    LoadFile<Mob_Main>(a);
                    break;
                case "map_mob":
                    LoadFile<Map_Mob>(a);
                    break;
                case "reward_main":
                    LoadFile<Reward_Main>(a);
                    break;
                case "char_grow":
                    LoadFile<Char_Grow>(a);
                    break;
                case "equip_para":
                    LoadFile<Equip_para>(a);
                    break;
                case "base_main":
                    LoadFile<Base_Main>(a);
                    break;
                case "map_mission":
                    LoadFile<Map_Mission>(a);
                    break;
                case "enchent_grow":
                    LoadFile<Enchent_Grow>(a);
                    break;
                case "enchent_cost":
                    LoadFile<Enchent_Cost>(a);
                    break;
                case "elit_main":
                    LoadFile<Elit_Main>(a);
                    break;
                case "inherit_cost":
                    LoadFile<Inherit_Cost>(a);
                    break;
                case "eqslot_main":
                    LoadFile<Eqslot_Main>(a);
                    break;
                case "modify_main":
                    LoadFile<Modify_Main>(a);
                    break;
                case "mercenary_main":
                    LoadFile<Mercenary_Main>(a);
                    break;

                case "uihelp_main":
                    LoadFile<UiHelp_Main>(a);
                    break;
                case "item_function":
                    LoadFile<Item_function>(a);
                    break;

                case "spirit_main":
                    LoadFile<Spirit_Main>(a);
                    break;
                case "confidential_main":
                    LoadFile<Confidential_Main>(a);
                    break;
                case "nick_text":
                    LoadFile<Nick_Text>(a);
                    break;
                case "shop_honor":
                    LoadFile<Shop_Honor>(a);
                    break;
                case "dailymission_main":
                    LoadFile<DailyMission_Main>(a);
                    break;
                case "achievement_main":
                    LoadFile<Achievement_Main>(a);
                    break;
                case "missionreward_main":
                    LoadFile<MissionReward_main>(a);
                    break;
                case "playerstitle_main":
                    LoadFile<PlayersTitle_Main>(a);
                    break;
                case "brigade_main":
                    LoadFile<Brigade_Main>(a);
                    break;
                case "brigadeshop_main":
                    LoadFile<BrigadeShop_Main>(a);
                    break;
                case "vip_main":
                    LoadFile<Vip_Main>(a);
                    break;
                case "teach_item":
                    LoadFile<Teach_Item>(a);
                    break;
                case "brigadeskill_main":
                    LoadFile<BrigadeSkill_Main>(a);
                    break;
                case "brigadeskill_buff":
                    LoadFile<BrigadeSkill_Buff>(a);
                    break;
                case "cashflow_main":
                    LoadFile<Cashflow_Main>(a);
                    break;
                case "gift":
                    GiftMgr.Init();
                    GiftMgr.LoadFile(((TextAsset)a).bytes);
                    break;
                case "weekactive_main":
                    LoadFile<WeekActive_Main>(a);
                    break;
                case "treasure_bowl":
                    LoadFile<Treasure_Bowl>(a);
                    break;
                case "avatar_main":
                    LoadFile<Avatar_Main>(a);
                    break;
                case "element":
                    LoadFile<Element>(a);
                    break;
                case "troop_main":
                    LoadFile<Troop_Main>(a);
                    break;
                case "troop_grow":
                    LoadFile<Troop_Grow>(a);
                    break;
                case "pkintegral_main":
                    LoadFile<PKIntegral_Main>(a);
                    break;
                case "weekreward":
                    LoadFile<WeekReward>(a);
                    break;
                case "shop_week":
                    LoadFile<Shop_Week>(a);
                    break;
                case "shop_daily":
                    LoadFile<Shop_Daily>(a);
                    break;
                case "goodactive_main":
                    LoadFile<GoodActive_Main>(a);
                    break;
                default:
                    break;
            }

        }
        return;
    }

    ////////////////////////
    public static IEnumerator initialize_wait() {
        while (!_apk_pkg.IsFinish() || !_update_pkg.IsFinish() || !_update_etc.IsFinish())
        {
            _downloadCount = _apk_pkg.DownloadCount();
            _downloadCurr = _apk_pkg.DownloadCurr();
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Minimal startup: loads only the "data" bundle from streaming assets, then builds the skill
    /// state and the data tables. Both entry points check _apk_pkg, so whichever runs first is the
    /// only one that takes effect.
    /// </summary>
    public static IEnumerator initialize2(MonoBehaviour prant)
    {
        if (_apk_pkg == null)
        {
            _apk_pkg = new ApkPackage();
            yield return prant.StartCoroutine(_apk_pkg.LoadLocal("data"));

            game_global._skill = new game_global.GameSkill();
            attach_to_dataManager();
        }
    }		

	/// <summary>
	/// The three Start coroutines are launched without waiting, so their downloads overlap. This
	/// coroutine then waits on initialize_wait until all three report finished.
	/// </summary>
	public static IEnumerator initialize( MonoBehaviour prant )
    {
        if (_apk_pkg == null)
        {
            _apk_pkg = new ApkPackage();
            prant.StartCoroutine(_apk_pkg.Start(prant));

            _update_pkg = new UpdateIni();
            prant.StartCoroutine(_update_pkg.Start(prant));

            _update_etc = new UpdateEtc();
            prant.StartCoroutine(_update_etc.Start(prant));

            yield return prant.StartCoroutine(initialize_wait());
        }
    }

}
