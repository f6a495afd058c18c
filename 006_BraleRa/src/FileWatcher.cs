/*
 * Watches a job folder for writes to the BOM output file and parses it again on a background loop,
 * then shows the results in two grids. Start queues the file's path for a first read and hooks a
 * change handler that queues further paths. A long-running loop takes each path, builds a BOM
 * summary and a filtered summary through BomReader, and reports them through the Progress made in
 * the constructor. The grids are therefore rebound on the synchronization context that was current
 * when the constructor ran. Dispose sets a flag that ends the loop and releases the watcher.
 */
using CaltaNia.Models.Bom;
using CaltaNia.Services.Bom;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraleRa
{
    public class FileWatcher : IDisposable
    {
        private FileSystemWatcher watcher; // watcher for changes in BOM.out
        private readonly Config config; // config to be supplied to BomReader
        private readonly BindingSource bindingSourceBom = new BindingSource(); // binding source for BOM.out datagrid
        private readonly BindingSource bindingSourceFiltered = new BindingSource(); // binding source for filtered datagrid
        private readonly ConcurrentQueue<String> bomUpdate = new ConcurrentQueue<String>(); // work queue, new raw BOM.out lines to be parsed
        private volatile bool disposed; // set when this instance is disposed, ends the queue handler

        public FileWatcher(Config config, DataGridView dgBom, DataGridView dgFiltered)
        {
            this.config = config;
            var progress = new Progress<(BomSummary, FilteredSummary)>
            (
                x =>
                {
                    // update bom.out data grid
                    var bomSummary = x.Item1;
                    bindingSourceBom.DataSource = bomSummary.Pages;
                    dgBom.DataSource = bindingSourceBom;
                    var filteredSummary = x.Item2;
                    bindingSourceFiltered.DataSource = filteredSummary.Categories;
                    dgFiltered.DataSource = bindingSourceFiltered;
                }
            );
            // LongRunning gives the loop its own thread, because QueueHandler does not return
            // until disposal or domain unload.
            Task.Factory.StartNew(() => QueueHandler(progress), TaskCreationOptions.LongRunning);
        }

        private void QueueHandler(IProgress<(BomSummary, FilteredSummary)> updateSummary)
        {
            var run = true;
            // On domain unload the local flag is cleared so the loop exits, and the check on the
            // dequeue line keeps an item taken after that from being parsed.
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                run = false;
                bomUpdate.Enqueue("stop");
            };
            while (run && !disposed)
            {
                if (bomUpdate.TryDequeue(out var f) && run)
                {
                    try
                    {
                        // A failed parse is logged and shown in a message box, and the loop
                        // carries on with the next queued path.
                        var (summary, filtered) = ParseBomSummary(f);
                        if (summary != null)
                        {
                            updateSummary.Report((summary, filtered));
                            Console.WriteLine("BOM Parsed");
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        MessageBox.Show(e.ToString());
                    }
                }
            }
        }

        private (BomSummary, FilteredSummary) ParseBomSummary(string filename)
        {
            // Only the directory of the queued path is used, so the file name's casing in the
            // queued path does not change which file is read.
            var bomSummary = new BomSummary(Path.GetDirectoryName(filename));
            if (!bomSummary.FileExists())
            {
                Console.WriteLine("Could not open BOM.OUT in Job Folder.");
                // A null summary tells QueueHandler to skip the grid update.
                return (null, null);
            }
            var filtered = new FilteredSummary();
            BomReader.Read(bomSummary, filtered, config);
            return (bomSummary, filtered);
        }

        public void Start(string folder)
        {
            // stop previous watcher if there was one
            DisposeWatcher();
            // set up file watcher that will respond to updates to BOM.out
            watcher = new FileSystemWatcher(folder);
            // One save can raise several LastWrite events, and each one queues a separate full
            // parse.
            watcher.NotifyFilter = NotifyFilters.LastWrite;
            watcher.Changed += OnBomChanged;
            watcher.Filter = BomReader.BomFileName; // the name BomReader reads (BOM.OUT); Linux matches case
            watcher.IncludeSubdirectories = false;
            watcher.EnableRaisingEvents = true;
            // read the files currently in the BOM (if any)
            bomUpdate.Enqueue(Path.Combine(folder, "BOM.out"));
        }

        private void DisposeWatcher()
        {
            if (watcher != null)
            {
                watcher.Changed -= OnBomChanged;
                watcher.Dispose();
                watcher = null;
            }
        }

        private void OnBomChanged(object sender, FileSystemEventArgs e)
        {
            // Any change type other than Changed is ignored.
            if (e.ChangeType != WatcherChangeTypes.Changed)
            {
                return;
            }
            Console.WriteLine($"Changed: {e.FullPath}");
            bomUpdate.Enqueue(e.FullPath);
        }

        public void Dispose()
        {
            // The flag is volatile so the loop thread sees it, and it ends the loop at its next
            // check.
            disposed = true;
            DisposeWatcher();
        }
    }
}
