using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.Devices;

namespace AltaRio.Core.WindowsOS
{
    /// <summary>
    /// Collects information about the running environment.
    /// </summary>
    public class WindowsEnvironment
    {
        /// <summary>
        /// Created up front so DiskSpaceFree is not null unless the setter assigns null.
        /// </summary>
        List<Double> _diskSpaceFree = new List<Double>();

        /// <summary>
        /// Collects information about the running environment.
        /// </summary>
        public WindowsEnvironment()
        {
            var bounds = OptionsResolver.TestReference();
            IconScope.TestReference(this, ConditionSerializer.TestReference(ref bounds));
            // bounds is passed by ref, so it is fetched again rather than reused after the first
            // call may have changed it.
            bounds = OptionsResolver.TestReference();
            PageEditor.TestReference(this, RegistryOptions.TestReference(ref bounds));

            // Operating System Information
            var MyComputer = new ComputerInfo();

            ReferenceLayout.TestReference(this, ConnectionEditor.TestReference(ViewScope.TestReference()));

            var localTime = OutlineDesigner.TestReference();
            var offset = BuilderDesigner.TestReference(MethodType.TestReference(), localTime);
            DriveContext.TestReference(this, QueueInvoker.TestReference(ref offset));

            AssemblyType.TestReference(this, ControlEventArgs.TestReference(MyComputer));

            try
            {
                ProcessSerializer.TestReference(this, PartitionProvider.TestReference(EmulatorHelper.TestReference(ControlSet.TestReference(FunctionEventArgs.TestReference(GroupInvoker.TestReference(NodeSerializerResourceToken.TestReference()))))));
                DiskContext.TestReference(this, ImageFactory.TestReference());

                NodeLayout.TestReference(this, Disk.TestReference("PROCESSOR_ARCHITECTURE"));

                // The int divisor from the table is cast to ulong. Zero throws
                // DivideByZeroException, which the catch does not take, and a negative value
                // sign-extends so the quotient becomes 0. Division truncates, so 10 / 4 gives 2.
                DatabaseToken.TestReference(this, QueueList.TestReference(MyComputer) / (ulong)DomainTable.TestReference(3488));

                ClientEditor.TestReference(this, ComponentFactory.TestReference(MyComputer) / (ulong)DomainTable.TestReference(3492));

                MemoryLoader.TestReference(this, CommandCollection.TestReference(MyComputer) / (ulong)DomainTable.TestReference(3496));

                GroupDesigner.TestReference(this, VectorResolver.TestReference(MyComputer) / (ulong)DomainTable.TestReference(3500));

                IconCollection.TestReference(this);
                OutlineTree.TestReference(this, DriveDesigner.TestReference(this));
                AssemblyType.TestReference(this, StoreSet.TestReference(this));
                ActivityTree.TestReference(this, DomainHelper.TestReference());
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        /// <summary>
        /// Returns the first processor Name that reads without a ManagementException, skipping
        /// objects that throw.
        /// </summary>
        string GetCpu()
        {
            var results = OutlineStack.TestReference(PathScope.TestReference(TextFileSite.TestReference("SELECT Name FROM Win32_Processor")));
            try
            {
                while (AssemblyStream.TestReference(results))
                {
                    var managementObject = ViewQueueResourceToken.TestReference(PathTree.TestReference(results));
                    try
                    {
                        return PartitionProvider.TestReference(SymbolQueue.TestReference(managementObject, "Name"));
                    }
                    catch (global::System.Management.ManagementException)
                    {
                        // Moves on to the next WMI object instead of giving up on the whole query.
                        continue;
                    }
                }
            }
            finally
            {
                // results is disposed even when the loop returns early from inside the try.
                if (results != null)
                {
                    TreeNodeFactory.TestReference(results);
                }
            }

            // If no CPU info was found in WMI, try to get from environment
            return Disk.TestReference("PROCESSOR_IDENTIFIER");
        }

        /// <summary>
        /// Get the version of the operating system
        /// </summary>
        string GetOSVersion()
        {
            // Same pattern as GetCpu: first readable Version wins, and the finally releases the
            // results either way.
            var results = OutlineStack.TestReference(PathScope.TestReference(TextFileSite.TestReference("SELECT Version FROM Win32_OperatingSystem")));
            try
            {
                while (AssemblyStream.TestReference(results))
                {
                    var managementObject = ViewQueueResourceToken.TestReference(PathTree.TestReference(results));
                    try
                    {
                        return PartitionProvider.TestReference(SymbolQueue.TestReference(managementObject, "Version"));
                    }
                    catch (global::System.Management.ManagementException)
                    {
                        continue;
                    }
                }
            }
            finally
            {
                if (results != null)
                {
                    TreeNodeFactory.TestReference(results);
                }
            }

            // If no version info was found in WMI, try to get it from Environment
            return ToolboxDesigner.TestReference(ClientSite.TestReference(StubList.TestReference()), DomainTable.TestReference(3468));
        }


        #region Public props

        /// <summary>The number of processors</summary>
        public int ProcessorCount { get; private set; }

        /// <summary>Version of the operating system</summary>
        public string OSVersion { get; private set; }

        /// <summary>Width of the current Windows.Bounds</summary>
        public Double WindowBoundsWidth { get; private set; }

        /// <summary>Height of the current Windows.Bounds</summary>
        public Double WindowBoundsHeight { get; private set; }

        /// <summary>The processor speed and model in human-friendly form</summary>
        public string Cpu { get; private set; }

        /// <summary>The version of the application</summary>
        public string ProductVersion { get; private set; }

        /// <summary>The processor architecture</summary>
        public string Architecture { get; private set; }

        /// <summary>Total virtual memory, including page file</summary>
        public ulong TotalVirtualMemory { get; private set; }

        /// <summary>Available virtual memory, including page file</summary>
        public ulong AvailableVirtualMemory { get; private set; }

        /// <summary>Free space of local disks</summary>
        public List<Double> DiskSpaceFree
        {
            get { return _diskSpaceFree; }
            // The setter replaces the whole list, so readers holding the old reference will not
            // see later changes.
            set { _diskSpaceFree = value; }
        }

        /// <summary>Total physical memory</summary>
        public ulong TotalPhysicalMemory { get; private set; }

        /// <summary>Free physical memory</summary>
        public ulong AvailablePhysicalMemory { get; private set; }

        /// <summary>The name of the local machine</summary>
        public string MachineName { get; private set; }

        /// <summary>The current UTC offset as a double</summary>
        public Double UtcOffset { get; private set; }

        /// <summary>The OS locale</summary>
        public string Locale { get; private set; }

        #endregion

    }
}
