/*
 * Computes an automatic arrangement of frames, and optionally of their connectors, by running an
 * external Graphviz layout program. RunGraphviz writes the graph built by CreateGraphvizInput to a
 * file and runs the chosen engine with plain-text output. ParseGraphvizOutput then copies the node
 * centres into the Position of the matching layout items. ApplyPosition must be called afterwards
 * to move the real controls and save their locations. ArrangeConnections is read both when the
 * graph is built and when positions are applied, so it should stay the same between those calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using SimDesigner;

namespace SimDesigner.Controls
{
    internal class FramesLayout
    {
        private List<FrameLayoutItem> items;
        /// <summary>
        /// Scales screen units to Graphviz units and back: a 200-wide frame is written as 2.00000,
        /// and a reported coordinate of 3.5 becomes 350.
        /// </summary>
        private const double ToGraphvizFactor = 0.01;

        public List<FrameLayoutItem> FrameItems { get { return items; } }
        public bool ArrangeConnections { get; set; }

        public FramesLayout(IEnumerable<FrameLayoutItem> items)
        {
            this.items = items.ToList();
        }

        /// <summary>
        /// Builds the lines of a DOT digraph: graph attributes chosen per engine, then one
        /// fixed-size box for each frame and each connector, then all edges after every node
        /// declaration.
        /// </summary>
        private List<string> CreateGraphvizInput(GraphvizTypeEnum type)
        {
            List<string> lines = new List<string>();
            lines.Add("digraph G {");

            string graph = "splines=false,overlap=false";
            string extend = "";
            string npar = "";
            string rpar = "";

            if (type == GraphvizTypeEnum.neato)
            {
                extend = ",sep=0,ranksep=0,nodesep=0";
                rpar = " [weight=1,minlen=0.01]";
            }
            else if (type == GraphvizTypeEnum.sfdp)
            {
                extend = ",sep=0,ranksep=0,nodesep=0,K=0.1";
                rpar = " [weight=1,minlen=0.01]";
            }
            else if (type == GraphvizTypeEnum.dot)
            {
                // When connectors are chained into the graph, the rank gap for dot is set to 0 and
                // the connector nodes take ranks between their frames.
                if (!ArrangeConnections)
                    extend = ",ranksep=2.5,nodesep=0.5";
                else
                    extend = ",sep=0,ranksep=0,nodesep=0.5";
            }

            lines.Add(string.Format("graph [{0}{1}]", graph, extend));

            foreach (FrameLayoutItem item in items)
            {
                // Sizes are formatted with the invariant culture and five decimals, so a locale
                // that uses a comma as decimal separator cannot break the DOT numbers.
                lines.Add(string.Format("node [shape=box,fixedsize=true,width={0},height={1},fontsize=10{3}] {2};",
                    (item.Width * ToGraphvizFactor).ToString("F5", CultureInfo.InvariantCulture),
                    (item.Height * ToGraphvizFactor).ToString("F5", CultureInfo.InvariantCulture),
                    item.Name,
                    npar));
            }

            List<string> connectionLines = new List<string>();
            foreach (FrameLayoutItem item in items)
            {
                foreach (ConnectionLayoutItem connection in item.Connections)
                {
                    string conItem = connection.Name;
                    // Connector nodes are declared even when ArrangeConnections is false. In that
                    // case they have no edges, and their parsed positions are never applied.
                    lines.Add(string.Format("node [shape=box,fixedsize=true,width={0},height={1},fontsize=10{3}] {2};",
                        (connection.Width * ToGraphvizFactor).ToString("F5", CultureInfo.InvariantCulture),
                        (connection.Height * ToGraphvizFactor).ToString("F5", CultureInfo.InvariantCulture),
                        conItem,
                        npar));
                    // With ArrangeConnections, each edge runs through the connector node, for
                    // example "sta_3->con_3_8_1004->sta_8;", so the connector is placed between
                    // its frames. Otherwise the edge joins the two frames directly, and the format
                    // string skips argument {1}.
                    if (ArrangeConnections)
                        connectionLines.Add(string.Format("{0}->{1}->{2}{3};", item.Name, conItem, connection.ToFrameName, rpar));
                    else
                        connectionLines.Add(string.Format("{0}->{2}{3};", item.Name, conItem, connection.ToFrameName, rpar));
                }
            }
            lines.AddRange(connectionLines);
            lines.Add("}");

            return lines;
        }

        /// <summary>
        /// Returns an error code instead of throwing. An I/O failure, including a missing output
        /// file, gives IOException, and any other failure gives Exception. On success the layout
        /// items hold their new positions.
        /// </summary>
        public GraphvizErrorEnum RunGraphviz(GraphvizTypeEnum type)
        {
            try
            {
                string appData = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                string dir = System.IO.Path.Combine(appData, "SimDesigner");
                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);

                string typeString = type.ToString();
                string graphvizExe = typeString + ".exe";
                // The input file name includes the engine name, so each engine keeps its own input
                // file in the per-user application data folder, while all engines share one output
                // file.
                string tmpGvPath = dir + System.IO.Path.DirectorySeparatorChar + "input-" + typeString + ".gv";
                string tmpPlainPath = dir + System.IO.Path.DirectorySeparatorChar + "output.plain";

                // Deleting the old output first means that a run which writes no output fails with
                // FileNotFoundException when the file is read, instead of reusing positions from
                // an earlier run.
                if (System.IO.File.Exists(tmpPlainPath))
                    System.IO.File.Delete(tmpPlainPath);

                string arguments = string.Format("\"{0}\" -Tplain -o\"{1}\"", tmpGvPath, tmpPlainPath);

                using (StreamWriter sw = new StreamWriter(new FileStream(tmpGvPath, FileMode.Create)))
                {
                    foreach (string line in CreateGraphvizInput(type))
                        sw.WriteLine(line);
                }

                Process graphviz = new Process();
                // The executable name comes from the enum value's name, so neato gives neato.exe,
                // looked up in the folder given by Params.GraphvizPath.
                graphviz.StartInfo.FileName = Params.GraphvizPath + System.IO.Path.DirectorySeparatorChar + graphvizExe;
                graphviz.StartInfo.Arguments = arguments;
                graphviz.StartInfo.WorkingDirectory = dir;
                if (graphviz.Start())
                {
                    graphviz.WaitForExit();
                }

                string output = "";
                using (StreamReader sr = new StreamReader(new FileStream(tmpPlainPath, FileMode.Open)))
                {
                    output = sr.ReadToEnd();
                }
                ParseGraphvizOutput(output.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));

                return GraphvizErrorEnum.None;
            }
            catch (IOException)
            {
                return GraphvizErrorEnum.IOException;
            }
            catch (Exception)
            {
                return GraphvizErrorEnum.Exception;
            }
        }

        /// <summary>
        /// Reads Graphviz plain-format lines up to "stop". The graph line gives the overall size,
        /// and each node line gives that node's centre in Graphviz units.
        /// </summary>
        private void ParseGraphvizOutput(string[] lines)
        {
            // Graphviz y grows upward while screen y grows downward, so y is flipped against the
            // graph height. The graph line comes before the node lines, and 1.0 is used until it
            // has been read.
            double maxY = 1.0;
            foreach (string line in lines)
            {
                if (line == "stop")
                    break;

                // An empty separator array splits on whitespace, so "node sta_7 3.5 1.2 2 2" gives
                // the name "sta_7", x 350 and y 120.
                string[] words = line.Split(new char[0]);
                if (words.Length >= 4)
                {
                    if (words[0] == "graph")
                    {
                        double maxX = double.Parse(words[2], CultureInfo.InvariantCulture) / ToGraphvizFactor;
                        maxY = double.Parse(words[3], CultureInfo.InvariantCulture) / ToGraphvizFactor;
                    }
                    else if (words[0] == "node")
                    {
                        double x = double.Parse(words[2], CultureInfo.InvariantCulture) / ToGraphvizFactor;
                        double y = double.Parse(words[3], CultureInfo.InvariantCulture) / ToGraphvizFactor;

                        string[] frNames = words[1].Split(new char[] { '_' });
                        if (frNames[0] == "sta")
                        {
                            uint id = uint.Parse(frNames[1]);
                            // With a graph height of 6 (maxY 600), a node at y 120 is placed at
                            // screen y 480.
                            SetFramePosition(id, new Point(x, maxY - y));
                        }
                        else if (frNames[0] == "con")
                        {
                            // Connector names hold the source and target frame ids at positions 1
                            // and 2, as built by ConnectionLayoutItem.
                            uint fromId = uint.Parse(frNames[1]);
                            uint toId = uint.Parse(frNames[2]);
                            SetConnectionPosition(words[1], fromId, toId, new Point(x, maxY - y));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the position of every frame with the given id. An id with no matching frame is
        /// ignored.
        /// </summary>
        private void SetFramePosition(uint id, Point position)
        {
            foreach (FrameLayoutItem item in FrameItems)
            {
                if (item.Item.Id == id)
                    item.Position = position;
            }
        }

        /// <summary>
        /// A connector is matched by its source frame id, its target frame id and its full name.
        /// The name alone keeps apart several connectors between the same two frames.
        /// </summary>
        private void SetConnectionPosition(string name, uint fromId, uint toId, Point position)
        {
            foreach (FrameLayoutItem item in FrameItems)
            {
                if (item.Item.Id == fromId)
                {
                    foreach (ConnectionLayoutItem connection in item.Connections)
                    {
                        if (connection.Item.ItemTo.Id == toId && connection.Name == name)
                        {
                            connection.Position = position;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves every frame, but moves its connectors only when ArrangeConnections is set, because
        /// only then were they linked into the graph.
        /// </summary>
        public void ApplyPosition()
        {
            foreach (FrameLayoutItem item in FrameItems)
            {
                item.ApplyPosition();
                if (ArrangeConnections)
                {
                    foreach (ConnectionLayoutItem connection in item.Connections)
                        connection.ApplyPosition();
                }
            }
        }
    }
}
