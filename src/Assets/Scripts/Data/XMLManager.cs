/*
 * Keeps tree-shaped data in an XML file under Application.persistentDataPath, with XMLHelper as
 * the in-memory form of one element: Key is the element name, Value its text, Values its
 * attributes as key/value pairs and XmlSubnode its child elements. The constructor creates the
 * file with a WTK root element if it is absent. Adding, updating and deleting each load the file,
 * find a node with an XPath string, change it and save. Add and update reach children by appending
 * steps such as Key[@attr='value'] to that XPath. QueryXMLNodes reads a subtree back into
 * XMLHelper objects, and GetNode and GetNodePath only build path strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// XMLHelper 用来存储一条数据 这里也可换成你想的别的数据格式
/// </summary>
public class XMLHelper
{
    /// <summary>
    /// Element name for a node; when the helper sits in another helper's Values list it is the
    /// attribute name instead.
    /// </summary>
    public string Key { get; set; }
    public string Value { get; set; }
    /// <summary>
    /// Attributes of the element; each entry uses only Key and Value.
    /// </summary>
    public List<XMLHelper> Values { get; set; }
    public List<XMLHelper> XmlSubnode { get; set; }
}

/// <summary>
/// XML 管理类
/// </summary>
public class XMLManager
{
    public static string 首页 = "Home";
    public static string 基地 = "Base";
    public static string 探索 = "Explore";
	/// <summary>
    /// xml 存储的地址
    /// </summary>
    public string path = string.Empty;
    /// <summary>
    /// The leading slash lets path be appended straight to Application.persistentDataPath, so
    /// "save.xml" becomes persistentDataPath + "/save.xml".
    /// </summary>
    public XMLManager(string paths)
    {
        path =  "/"+paths;
		CreateXML();
    }



    #region 创建XML
    /// <summary>
    /// 创建XML
    /// </summary>
    public bool CreateXML()
    {
        try
        {
            // An existing file is left untouched, so saved data survives; true is returned whether
            // or not a file was written, and any I/O or XML error is logged and turned into false.
            if (!System.IO.File.Exists(Application.persistentDataPath + path))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // XPath arguments to the other methods are evaluated from the document, so they
                // begin with this root element's name.
                XmlElement root = xmlDoc.CreateElement("WTK");

                xmlDoc.AppendChild(root);  //添加根节点

                xmlDoc.Save(Application.persistentDataPath + path);
            }
            return true;
        }
        catch (Exception ex) { Debug.Log("XML" + ex.Message); return false; }
    }
    #endregion


    #region 删除对应节点
    /// <summary>
    /// 删除对应节点
    /// </summary>
    public bool DeleteXML(string RootNode)
    {
        try
        {
            // When the file is missing nothing is deleted and true is still returned.
            if (System.IO.File.Exists(Application.persistentDataPath + path))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(Application.persistentDataPath + path);
                // Only the first node matching the XPath is removed; when nothing matches, node is
                // null, the next line throws and the catch returns false.
                XmlNode node = xDoc.SelectSingleNode(RootNode);
                node.ParentNode.RemoveChild(node);
                xDoc.Save(Application.persistentDataPath + path);
                Debug.Log("XML 已删除");
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
            return false;
        }
    }
    #endregion
    #region 增加节点  RootNote的值跟 XMLHelper 里的KEY 保持一致
    /// <summary>
    /// 增加节点  RootNote的值跟 XMLHelper 里的KEY 保持一致
    /// </summary>
    public bool AddXML(string RootNode, List<XMLHelper> xmlHelpers)
    {
        try
        {
            if (System.IO.File.Exists(Application.persistentDataPath + path))
            {
                // The empty-list check runs only when the file exists; with no file the call
                // returns true without writing anything.
                if (xmlHelpers.Count <= 0)
                {
                    Debug.Log("没有要添加的数据");
                    return false;
                }
                AddXml_Nodes(RootNode, xmlHelpers);
                Debug.Log("XML 已添加");
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log("XML 添加失败" + ex.Message);
            return false;
        }
    }
    public void AddXml_Nodes(string RootNode, List<XMLHelper> xmlHelpers)
    {
        XmlDocument xDoc = new XmlDocument();
        foreach (var xml in xmlHelpers)
        {
            // Reloaded on every pass because the recursive call below saves its own document;
            // without the reload the next save here would overwrite the children it wrote.
            xDoc.Load(Application.persistentDataPath + path);
            var root = (XmlElement)xDoc.SelectSingleNode(RootNode);

            //节点
            XmlElement node = xDoc.CreateElement(xml.Key);
            if (xml.Value != null)
                node.InnerText = xml.Value;
            string nodes = string.Empty;
            //节点属性
            if (xml.Values != null)
                foreach (var x in xml.Values)
                {
                    node.SetAttribute(x.Key, x.Value);
                    nodes += "[@" + x.Key + "='" + x.Value + "']";
                }
            root.AppendChild(node);
            // Saved before recursing, since the recursive call loads from the file and must find
            // this new element.
            xDoc.Save(Application.persistentDataPath + path);
            if (xml.XmlSubnode != null)
            {
                AddXml_Nodes(RootNode + "/" + xml.Key + nodes, xml.XmlSubnode);
            }

        }

    }
    #endregion

    #region 更新节点
    /// <summary>
    /// Like AddXML, returns true without changes when the file is missing, and false after logging
    /// when anything throws.
    /// </summary>
    public bool UpdateXML(string RootNode, XMLHelper xmlHelper)
    {
        try
        {
            if (System.IO.File.Exists(Application.persistentDataPath + path))
            {

                UpdateXML_Nodes(RootNode, xmlHelper);
                Debug.Log("XML 已更新");
            }

            return true;
        }
        catch (Exception ex)
        {
            Debug.Log("XML修改失败" + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Attributes in Values are added or overwritten while other attributes stay; a non-null Value
    /// replaces the element's content, since setting InnerText replaces all child nodes with one
    /// text node.
    /// </summary>
    private void UpdateXML_Nodes(string RootNode, XMLHelper xmlHelper)
    {
        XmlDocument xDoc = new XmlDocument();
        xDoc.Load(Application.persistentDataPath + path);

        var root = (XmlElement)xDoc.SelectSingleNode(RootNode);

        XmlNodeList nodeList = root.ChildNodes;

        //更新节点属性
        if (xmlHelper.Values != null)
        {
            foreach (var x in xmlHelper.Values)
            {
                root.SetAttribute(x.Key, x.Value);
            }
        }
        if (xmlHelper.Value != null) root.InnerText = xmlHelper.Value;
        // Saved before recursing because each recursive call reloads the file.
        xDoc.Save(Application.persistentDataPath + path);
        //子节点
        if (xmlHelper.XmlSubnode != null && xmlHelper.XmlSubnode.Count > 0)
        {
            // Child helpers are paired with existing child nodes by position: the i-th helper
            // updates the i-th node. The path uses the helper's Key but the existing node's
            // attributes, so a helper with Key "Door" paired with <Door id="2"/> updates
            // RootNode/Door[@id='2']. With more helpers than child nodes, Item returns null, the
            // attribute read throws and UpdateXML returns false.
            int i = 0;
            foreach (var x in xmlHelper.XmlSubnode)
            {
                XmlNode node = nodeList.Item(i);
                i++;
                string nodes = string.Empty;
                if (node.Attributes != null)
                    foreach (XmlAttribute items in node.Attributes)
                    {
                        nodes += "[@" + items.Name + "='" + items.Value + "']";
                    }

                UpdateXML_Nodes(RootNode + "/" + x.Key + nodes, x);
            }

        }
    }

    #endregion


    #region 节点路径转换
    /// <summary>
    /// 节点路径转换 当没有传相应的节点信息时 转换的节点实际上没有数据
    ///  ZALSAVO/Cherrt  相对于当前的Path 实际上 ZALSAVO 是不存在的 所以不需要传前面的名字
    ///  ZALSAVO/Cherrt 这时候应该传的是 Cherrt ,同理WTK/ZALSAVO/ 传的应该是 ZALSAVO/ZALSAVO 即传Root节点的名字
    /// </summary>
    /// <param name="NodeNames"></param>
    /// <returns></returns>
    public static string GetNode(string[] NodeNames)
    {
        // Joins the names with slashes after the fixed prefix ZALSAVO: {"Cherrt"} gives
        // "ZALSAVO/Cherrt" and an empty array gives just "ZALSAVO".
        string strNodes = string.Empty;
        if (NodeNames.Length > 0)
        {
            foreach (string str in NodeNames)
            {
                strNodes += "/" + str;
            }
        }
        return "ZALSAVO" + strNodes;
    }
    /// <summary>
    /// 节点路径转换 当没有传相应的节点信息时 转换的节点实际上没有数据
    /// ZALSAVO/Cherrt  相对于当前的Path 实际上WTK 是不存在的 所以不需要传前面的名字
    /// ZALSAVO/Cherrt 这时候应该传的 Cherrt ,同理WTK/ZALSAVO/ 传的应该是 ZALSAVO/ZALSAVO 即传Root节点的名子
    /// </summary>
    /// <param name="NodeName"></param>
    /// <returns></returns>
    public static string GetNode(string NodeName)
    {
        // Null or empty input returns an empty string rather than the bare prefix; otherwise "A/B"
        // is split and becomes "ZALSAVO/A/B".
        if (string.IsNullOrEmpty(NodeName)) return string.Empty;
        string[] strnodes = NodeName.Split('/');
        return GetNode(strnodes);
    }
    #endregion


    /// <summary>
    /// 获取到父节点的路径 (用来获取 Key 值相同的 ）
    /// </summary>
    public string GetNodePath(XMLHelper hx)
    {
        // Builds one absolute XPath step from Key and its attributes: Key "Level" with Values {id:
        // 3} gives "/Level[@id='3']". Values must not be null, since ForEach is called on it.
        string nodePath = "/" + hx.Key;
        hx.Values.ForEach(c => { nodePath += "[@" + c.Key + "='" + c.Value + "']"; });
        return nodePath;
    }



    /// <summary>
    /// 获取父节点的路径
    /// </summary>
    /// <param name="NodePath"></param>
    /// <returns></returns>
    public string GetParentNode(string NodePath)
    {

        // Walks up from the selected node, prepending each parent's name to rootPath, and stops
        // once the part before "//" plus the parent's name exists. For "WTK//Door" with Door at
        // WTK/A/B/Door, pass one gives rootPath "B/" and, as WTK/B is absent, retries with
        // "WTK//B"; pass two gives "A/B/", WTK/A exists, so "WTK/A/B/" is returned.
        string rootPath = string.Empty;
        XmlDocument xDoc = new XmlDocument();
        xDoc.Load(Application.persistentDataPath + path);

        while (true)
        {
            // If the path matches nothing, node is null and the next line throws; nothing here
            // catches it.
            XmlNode node = xDoc.SelectSingleNode(NodePath);
            if (node.ParentNode != null)
            {
                rootPath = node.ParentNode.Name + "/" + rootPath;
            }
            else
            {
                return rootPath;
            }
            if (NodePath.Contains("//") && xDoc.SelectSingleNode(NodePath.Substring(0, NodePath.IndexOf("//")) + "/" + node.ParentNode.Name) != null)
            {
                Debug.Log(NodePath.Substring(0, NodePath.IndexOf("//")) + "/" + rootPath);
                return NodePath.Substring(0, NodePath.IndexOf("//")) + "/" + rootPath;
            }
            // A path with no "//" after its first character ends the loop after one pass and is
            // returned unchanged.
            int nodeIndex = NodePath.IndexOf("//");
            if (nodeIndex > 0)
                NodePath = NodePath.Substring(0, nodeIndex) + "//" + node.ParentNode.Name;
            else
            {
                break;
            }
        }
        return NodePath;
    }


    #region 查询节点 节点查询的集体 请根据项目需求更改
    /// <summary>
    /// 节点查询的集体 请根据项目需求更该
    /// </summary>
    public XMLHelper QueryXMLNodes(string RootNode)
    {
        // Returns null when the path matches nothing. Spaces are stripped from the name, attribute
        // names and values and leaf text only at this top level; nested entries from
        // QueryXMLNodes_Childs keep their spaces.
        XmlDocument xDoc = new XmlDocument();
        xDoc.Load(Application.persistentDataPath + path);
        var root = xDoc.SelectSingleNode(RootNode);

        if (root == null)
        {
            Debug.Log("未查到该节点：" + RootNode); return null;
        }
        XMLHelper withReduced = new XMLHelper();
        withReduced.Key = string.IsNullOrEmpty(root.Name) ? "" : root.Name.Replace(" ", "");
        withReduced.XmlSubnode = new List<XMLHelper>();
        withReduced.Values = new List<XMLHelper>();
        //属性值
        if (root.Attributes.Count > 0)
        {
            foreach (XmlAttribute xx in root.Attributes)
            {
                withReduced.Values.Add(new XMLHelper { Key = xx.Name.Replace(" ", ""), Value = xx.Value.Replace(" ", "") });
            }
        }
        // A node with no children or whose first child is text is treated as a leaf: its text
        // becomes Value and XmlSubnode stays an empty list.
        if (root.ChildNodes.Count == 0 || root.FirstChild.Name == "#text")
        {
            withReduced.Value = string.IsNullOrEmpty(root.InnerText) ? "" : root.InnerText.Replace(" ", "");

            return withReduced;
        }

        withReduced.XmlSubnode = QueryXMLNodes_Childs(root, withReduced.XmlSubnode);



        return withReduced;
    }

    /// <summary>
    /// Appends one helper per child element to root_XmlHelper and returns that same list, recursing
    /// into children whose first child is not text. If any child is a text node it returns null
    /// instead, so an element mixing text and elements yields XmlSubnode null.
    /// </summary>
    private List<XMLHelper> QueryXMLNodes_Childs(XmlNode root, List<XMLHelper> root_XmlHelper)
    {
        foreach (XmlNode node in root.ChildNodes)
        {
            if (node.Name.Equals("#text"))
            {
                return null;
            }
            XMLHelper item = new XMLHelper();
            item.Key = node.Name;
            // Value is set only when the first child is text; otherwise it stays null.
            if (node.FirstChild != null && node.FirstChild.Name == "#text")
            {
                item.Value = node.InnerText;
            }
            item.XmlSubnode = new List<XMLHelper>();
            item.Values = new List<XMLHelper>();
            if (node.Attributes.Count > 0)
            {
                foreach (XmlAttribute xx in node.Attributes)
                {
                    item.Values.Add(new XMLHelper { Key = xx.Name, Value = xx.Value });
                }
            }
            root_XmlHelper.Add(item);

            if (node.ChildNodes.Count > 0 && node.FirstChild.Name != "#text")
            {

                // The last entry is the item added just above, so its empty XmlSubnode list is
                // filled by the recursion.
                root_XmlHelper[root_XmlHelper.Count - 1].XmlSubnode = QueryXMLNodes_Childs(node, root_XmlHelper[root_XmlHelper.Count - 1].XmlSubnode);

            }

        }

        return root_XmlHelper;
    }
    #endregion

}
