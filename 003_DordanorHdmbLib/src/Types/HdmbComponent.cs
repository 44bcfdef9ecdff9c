using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.Translation;
using Unity;
using Resources = Dordanor.HdmbLib.Properties.Resources;

namespace Dordanor.HdmbLib.Types
{
  ///<inheritdoc cref="IHdmbComponent"/>
  [HdmbLegacyType("DORDANOR.HDMBLib.HDMBComponent")]
  [HdmbLegacyType("DORDANOR.HDMBLib.Types.HDMBComponent")]
  public class HdmbComponent : HdmbBaseType, IHdmbComponent, IHdmbType
  {
    #region Members

    /// <summary>
    /// Finished iterations waiting to be saved. Guarded by _iterationMutex because saving can run
    /// while new iterations are added.
    /// </summary>
    private readonly IList<HdmbGroup> _iterations = new List<HdmbGroup>();

    private readonly object _iterationMutex = new object();

    private HdmbGroup _staticValues;

    private HdmbGroup _dynamicValues;

    /// <summary>
    /// The iteration being filled now. It joins _iterations only when the next one is started or
    /// the component is finalized.
    /// </summary>
    private HdmbGroup _currentIteration;

    private Uri _partUri;

    protected string ComponentId;

    protected int Iterationcount;

    internal int LoaditerationStart;

    internal int LoaditerationStep;

    /// <summary>
    /// Standard value of Iteration subsampling.
    /// </summary>
    public const int IterationsSubsampling = 1;

    /// <summary>
    /// key to create reference value tags
    /// </summary>
    public const string ConventionalNameReferenceValue = "REFERENCE_VALUE:";

    /// <summary>
    /// key to create reference value tags
    /// </summary>
    public const string ConventionalAlternativeName = "ALIAS:";

    /// <summary>
    /// key to create subsystem tag
    /// </summary>
    public const string ConventionalNameSubsystem = "SUBSYSTEM";

    internal event AddSaveTaskHandler AddCompToSaveTask;

    #endregion Members

    #region Construction

    /// <summary>
    /// Constructor to be used by derived classes.
    /// </summary>
    protected HdmbComponent()
    {
      // nothing to do here
    }

    protected override void BuildUpDependencies()
    {
      // Creates the static and dynamic groups only if neither exists yet, for example after the
      // parameterless constructor. Groups loaded from XML are kept.
      if (_staticValues == null && _dynamicValues == null)
        Init(MultilingualDictionary);
      UnityContainer?.BuildUp(_staticValues);
      UnityContainer?.BuildUp(_dynamicValues);
    }

    internal HdmbComponent(string id, IMultilingualDictionary multilingualDictionary) : base(id)
    {
      MultilingualDictionary = multilingualDictionary;
    }

    /// <summary>
    /// Constructor to build a HDMBComponent from a HDMB binary file.
    /// </summary>
    /// <param name="stream">Memory file of the component type</param>
    internal HdmbComponent(Stream stream)
    {
      CreateFromStream(stream);
    }

    protected HdmbComponent(HdmbComponent c) : base(c)
    {
      // No need to clone translations, because they can not be changed within the process runtime.
      MultilingualDictionary = c.MultilingualDictionary;

      // Deep-copies both groups and marks them modified so that their definitions are written
      // again.
      _staticValues = (HdmbGroup)c._staticValues.Clone();
      _staticValues.Modified = true;
      _dynamicValues = (HdmbGroup)c._dynamicValues.Clone();
      _dynamicValues.Modified = true;
    }

    private void Init(IMultilingualDictionary multilingualDictionary)
    {
      _staticValues = CreateGroup(Resources.StaticGroupID, multilingualDictionary);
      _dynamicValues = CreateGroup(Resources.DynamicGroupID, multilingualDictionary);

      if (MultilingualDictionary != null)
        SetComponentTranslations(MultilingualDictionary);
    }

    #endregion Construction

    #region Properties

    ///<inheritdoc/>
    public IHdmbGroup StaticValues => _staticValues;

    ///<inheritdoc/>
    public IHdmbValueGroup DynamicValues => _dynamicValues;

    IHdmbGroup IHdmbType.DynamicValues => _dynamicValues;

    ///<inheritdoc/>
    public override int Size => _dynamicValues.Size * Iterationcount;

    ///<inheritdoc/>
    public string ComponentID
    {
      get => ComponentId;
      set => ComponentId = value;
    }

    ///<inheritdoc/>
    public int IterationCount => Iterationcount;

    ///<inheritdoc/>
    public int IterationStart => LoaditerationStart;

    ///<inheritdoc/>
    public int IterationStep => LoaditerationStep;

    ///<inheritdoc/>
    public Icon Icon { get; set; }

    ///<inheritdoc cref="IHdmbComponent.MultilingualDictionary"/>
    public IMultilingualDictionary MultilingualDictionary { get; set; }

    internal void ClearIterations()
    {
      lock (_iterationMutex)
      {
        _iterations.Clear();
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Since the data of a HdmbComponent type is always written as an XmlFile this functions remain unused.
    /// </summary>
    /// <param name="writer"></param>
    internal override void WriteToBinary(BinaryWriter writer)
    {
      //ignored because all types in components are saved as XML
    }

    /// <summary>
    /// Since the data of a HdmbComponent type is always read as an XmlFile this functions remain unused.
    /// </summary>
    /// <param name="reader"></param>
    internal override void ReadFromBinary(BinaryReader reader)
    {
      //ignored because all types in components are saved as XML
    }

    /// <summary>
    /// Load static Values from the component RawData File in the LoadedComponentseable
    /// </summary>
    /// <param name="reader">Reader to load values from</param>
    internal void ReadStaticFromBinary(BinaryReader reader) => _staticValues.ReadFromBinary(reader);

    /// <summary>
    /// Load all the dynamic values of an component type
    /// </summary>
    internal void ReadDynamicFromBinary(BinaryReader reader)
    {
      for (int i = 0; i < Iterationcount; i++)
      {
        // Offset 0 means reading continues from the current position, so the iterations are read
        // one after another.
        LoadIteration(reader, 0, int.Parse(Resources.NOVALIDITERATIONPOS));
      }
    }

    /// <summary>
    /// Load a single iteration from a binary file.
    /// </summary>
    /// <param name="reader">Reader to read from</param>
    /// <param name="offset">Offset in the reader stream, if 0, no offset is set</param>
    /// <param name="iterationPos">The iteration of the current data</param>
    internal void LoadIteration(BinaryReader reader, long offset, long iterationPos)
    {
      HdmbGroup type = _dynamicValues;

      // An offset of 0 keeps the current stream position, so an iteration cannot be addressed at
      // absolute position 0.
      if (offset != 0)
        reader.BaseStream.Position = offset;

      type.ReadFromBinary(reader);
    }

    /// <summary>
    /// Gets the xml for the HdmbComponent as a binary stream
    /// </summary>
    internal Stream GetTypeXmlStream()
    {
      MemoryStream stream = new MemoryStream();

      using (XmlWriter xmlWriter = XmlWriter.Create(stream, HdmbDocument.GetXmlWriterSettings()))
      {
        xmlWriter.WriteStartDocument();
        xmlWriter.WriteStartElement(Resources.Type);

        xmlWriter.WriteAttributeString(Resources.ID, id);
        xmlWriter.WriteAttributeString(Resources.ComponentID, ComponentId);
        lock (_iterationMutex)
        {
          xmlWriter.WriteAttributeString(Resources.Iterations, Iterationcount.ToString());
        }

        _staticValues.WriteTypeInfo(xmlWriter);
        _dynamicValues.WriteTypeInfo(xmlWriter);

        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndDocument();
      }

      // Rewinds the stream so the caller reads from the beginning. The stream is not disposed here
      // and belongs to the caller.
      stream.Position = 0;
      return stream;
    }

    /// <summary>
    /// Creates an MemoryStream with the currently loaded data as binary file. This function is used for saving the type and iteration data in a hdmb file.
    /// </summary>
    internal Stream GetBinaryDataStream()
    {
      MemoryStream memoryStream = new MemoryStream();
      // The writer is not disposed, because that would close the returned memory stream.
      BinaryWriter binaryWriter = new BinaryWriter(memoryStream);

      _staticValues.WriteToBinary(binaryWriter);

      lock (_iterationMutex)
      {
        foreach (var iteration in _iterations)
        {
          iteration.WriteToBinary(binaryWriter);
        }
      }

      memoryStream.Position = 0;
      return memoryStream;
    }

    /// <summary>
    /// Initializes an HdmbComponent from an MemoryStream
    /// </summary>
    /// <param name="memoryStream">Stream to read data from</param>
    private void CreateFromStream(Stream memoryStream)
    {
      memoryStream.Position = 0;

      XmlDocument xDoc = new XmlDocument();
      xDoc.Load(memoryStream);

      // Only the first matching element is used. Throws if the document has none.
      var hdmbTypeNode = xDoc.GetElementsByTagName(ValueKeyword);

      // Parse Body
      ReadTypeInfo(hdmbTypeNode[0] as XmlElement);
    }

    /// <summary>
    /// Function to update the metainformation from an XML stream.
    /// </summary>
    /// <param name="memoryStream">Input stream</param>
    internal void UpdateFromStream(MemoryStream memoryStream)
    {
      memoryStream.Position = 0;

      XmlDocument xDoc = new XmlDocument();
      xDoc.Load(memoryStream);
      var typeElements = xDoc.GetElementsByTagName(Resources.Type);

      // If the iteration count cannot be parsed, only a debug message is logged. TryParse sets
      // Iterationcount to 0 in that case.
      if (!(typeElements[0].Attributes is XmlAttributeCollection typeAttributes) ||
        !int.TryParse(typeAttributes[Resources.Iterations].Value, out Iterationcount))
        Logger?.Log(LogLevel.Debug, CallerMemberInfo.Create(GetType()), "Unable to parse iteration count");

      XmlNodeList groups = xDoc.GetElementsByTagName(Resources.Group);
      foreach (XmlElement value in groups)
      {
        string groupName = value.GetAttribute(Resources.ID);

        if (groupName == Resources.StaticGroupID)
          _staticValues.UpdateFromXml(value);
        else if (groupName == Resources.DynamicGroupID)
          _dynamicValues.UpdateFromXml(value);
      }

      ReadTypeInfoTags(typeElements[0] as XmlElement);
    }

    public override string ValueKeyword => Resources.Type;

    internal override void WriteTypeInfo(XmlWriter writer)
    {
      writer.WriteStartElement(ValueKeyword);
      writer.WriteAttributeString(Resources.ID, id);
      writer.WriteAttributeString(Resources.ComponentID, ComponentId);
      writer.WriteAttributeString(Resources.Iterations, Iterationcount.ToString());
      WriteTypeInfoFormatVersion(writer, 1);
      WriteOutputPositionInfo(writer);
      WriteTranslations(writer);
      WriteTypeInfoTags(writer);

      _staticValues.WriteTypeInfo(writer);
      _dynamicValues.WriteTypeInfo(writer);

      writer.WriteEndElement();
    }

    /// <summary>
    /// Read in a component definition from a <see cref="XmlElement"/>
    /// </summary>
    /// <param name="xmlElement"></param>
    internal override void ReadTypeInfo(XmlElement xmlElement)
    {
      id = xmlElement.Attributes[Resources.ID].Value;
      ComponentId = xmlElement.Attributes[Resources.ComponentID]?.Value;
      // Static and dynamic groups are chosen by group ID; groups with any other ID are ignored.
      Iterationcount = int.Parse(xmlElement.Attributes[Resources.Iterations].Value);
      ReadTranslations(xmlElement);
      ReadOutputPositionInfo(xmlElement);

      var nodes = xmlElement.GetElementsByTagName(Resources.Group);
      foreach (XmlElement node in nodes)
      {
        HdmbGroup g = CreateHdmbGroup(node);
        if (g.ID == Resources.StaticGroupID)
        {
          _staticValues = g;
        }
        else if (g.ID == Resources.DynamicGroupID)
        {
          _dynamicValues = g;
        }
      }

      ReadTypeInfoTags(xmlElement);
    }

    public override object Clone()
    {
      HdmbComponent tr = new HdmbComponent(this);
      UnityContainer?.BuildUp(tr);
      return tr;
    }

    public IHdmbValueGroup AddIteration()
    {
      // Hands over the previous iteration when a new one starts; the save task is notified only
      // when something was queued.
      if (_currentIteration != null)
      {
        lock (_iterationMutex)
        {
          _iterations.Add(_currentIteration);
          AddCompToSaveTask?.Invoke(this);
        }
      }

      // Each iteration starts as a clone of the dynamic template and counts toward Iterationcount
      // right away, even before it is finished.
      _currentIteration = (HdmbGroup)_dynamicValues.Clone();
      ++Iterationcount;

      return _currentIteration;
    }

    public IHdmbValueGroup GetSaveIteration() => _currentIteration;

    public IHdmbValueGroup GetIteration(int iterationNr)
    {
      // ReSharper disable once PossibleNullReferenceException
      foreach (var itKey in _dynamicValues.types.Keys.ToArray())
        _dynamicValues.types[itKey].SetValue(iterationNr);

      return _dynamicValues;
    }

    ///<inheritdoc/>
    public IHdmbValueGroup GetStaticVal() => _staticValues;

    internal override void WriteToXml(XmlWriter writer)
    {
      writer.WriteStartElement(Resources.Component);
      writer.WriteAttributeString(Resources.ID, id);
      writer.WriteAttributeString(Resources.ComponentID, ComponentId);

      #region Extension

      writer.WriteStartElement("Extension");
      writer.WriteEndElement();

      #endregion Extension

      #region Data

      writer.WriteStartElement("Data");
      _staticValues.WriteToXml(writer);
      _dynamicValues.WriteToXml(writer);
      lock (_iterationMutex)
      {
        // Null entries are skipped when writing.
        foreach (var groupRecord in _iterations.Where(groupRecord => groupRecord != null))
        {
          groupRecord.WriteToXml(writer);
        }
      }
      writer.WriteEndElement();

      #endregion Data

      writer.WriteEndElement();
    }

    internal void SaveFinishedIterations(Package package)
    {
      lock (_iterationMutex)
      {
        if (_iterations.Count > 0)
        {
          // Binary data is built first, then the groups' memory is freed and the queue is cleared
          // before the data is appended to the package part.
          using (var stream = GetIterationsAsBinStream(_iterations))
          {
            foreach (var iteration in _iterations)
              iteration.FreeMemory();
            _iterations.Clear();

            // Appends to the dynamic part, so repeated calls add iterations one after another.
            HdmbDocument.CopyStreamToStream(stream, GetPackagePartStream(package));
          }
        }
      }
    }

    internal override void SetValue(int iteration)
    {
      // Ignored here
    }

    /// <summary>
    /// Reads back what <see cref="WriteToXml"/> writes: ids and the static and dynamic values.
    /// </summary>
    internal override void ReadFromXml(XmlElement xmlElement)
    {
      id = xmlElement.GetAttribute(Resources.ID);
      ComponentId = xmlElement.GetAttribute(Resources.ComponentID);
      foreach (XmlElement data in xmlElement.GetElementsByTagName("Data"))
        foreach (XmlElement group in data.ChildNodes)
        {
          if (group.GetAttribute(Resources.ID) == Resources.StaticGroupID)
            _staticValues.ReadFromXml(group);
          else if (group.GetAttribute(Resources.ID) == Resources.DynamicGroupID)
            _dynamicValues.ReadFromXml(group);
        }
    }

    internal override void FreeMemory()
    {
      base.FreeMemory();
      _staticValues.FreeMemory();
      _dynamicValues.FreeMemory();

      foreach (var iteration in _iterations)
        iteration.FreeMemory();
      _iterations.Clear();

      _currentIteration?.FreeMemory();
    }

    /// <summary>
    /// Save the static values of the component in the output file.
    /// </summary>
    /// <param name="package">Destination binary file</param>
    private void SaveStaticValues(Package package)
    {
      using (MemoryStream stream = new MemoryStream())
      using (BinaryWriter writer = new BinaryWriter(stream))
      using (Stream destinationStream = GetPackagePartStreamStatic(package))
      {
        _staticValues.WriteToBinary(writer);
        stream.Position = 0;

        HdmbDocument.CopyStreamToStream(stream, destinationStream);
      }
    }

    /// <summary>
    /// Converts a list of iterations to a memory stream so it can be written to a file at a later time
    /// </summary>
    /// <param name="iterationsToSave">Iterations that shall be written</param>
    /// <returns>Memory with the binary representation of the iterations</returns>
    private Stream GetIterationsAsBinStream(IList<HdmbGroup> iterationsToSave)
    {
      MemoryStream mem = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(mem);

      foreach (var iteration in iterationsToSave)
        iteration.WriteToBinary(writer);

      mem.Position = 0;

      return mem;
    }

    /// <summary>
    /// Returns a stream to add additional iterations in an existing component.
    /// </summary>
    /// <param name="package">Input file</param>
    /// <returns>Stream to the data values.</returns>
    private Stream GetPackagePartStream(Package package)
    {
      // The dynamic part is created on the first call. Later calls reopen it and seek to its end
      // so new iterations are appended.
      if (_partUri == null)
      {
        string fullname = HdmbDocument.CreateCompleteComponentSegmentDyn(ComponentID);
        _partUri = PackUriHelper.CreatePartUri(new Uri(fullname, UriKind.Relative));
        PackagePart packagePart = package.CreatePart(_partUri, "application/octet-stream", CompressionOption.Maximum);
        if (packagePart != null)
        {
          package.CreateRelationship(packagePart.Uri, TargetMode.Internal, Resources.DataRelationShipTypeDyn);
          return packagePart.GetStream();
        }
      }

      Stream ioVal = package.GetPart(_partUri).GetStream();
      ioVal.Position = ioVal.Length;
      return ioVal;
    }

    /// <summary>
    /// Returns a stream to write the static values of the component.
    /// </summary>
    /// <param name="package">Input file</param>
    /// <returns>Stream to the data values.</returns>
    private Stream GetPackagePartStreamStatic(Package package)
    {
      // CreatePart throws if this part already exists, so static values can only be saved once per
      // package.
      Uri partUri = PackUriHelper.CreatePartUri(new Uri(HdmbDocument.CreateCompleteComponentSegmentStat(ComponentID), UriKind.Relative));
      PackagePart packagePart = package.CreatePart(partUri, "application/octet-stream", CompressionOption.Maximum);
      if (packagePart != null)
      {
        package.CreateRelationship(packagePart.Uri, TargetMode.Internal, Resources.DataRelationShipTypeStat);
        return packagePart.GetStream();
      }

      return null;
    }

    /// <summary>
    /// Finalizes the input of the static and dynamic data. Has to be called before saving with CloseComponent.
    /// </summary>
    internal void FinalizeComponent()
    {
      // Under _iterationMutex. This only queues the current iteration and does not clear
      // _currentIteration.
      lock (_iterationMutex)
      {
        if (_currentIteration != null)
          _iterations.Add(_currentIteration);
      }
    }

    internal void CloseComponent(Package package)
    {
      // The current iteration must be queued first so it is saved with the others.
      FinalizeComponent();

      Uri partUri = PackUriHelper.CreatePartUri(new Uri(HdmbDocument.CreateCompleteCompExtSeg(ComponentID), UriKind.Relative));
      PackagePart packagePart = package.CreatePart(partUri, "text/xml", CompressionOption.Maximum);

      using (MemoryStream mem = new MemoryStream())
      {
        using (XmlWriter writer = XmlWriter.Create(mem, HdmbDocument.GetXmlWriterSettings()))
        {
          writer.WriteStartDocument();

          WriteTypeInfo(writer);

          writer.WriteEndDocument();
        }

        mem.Position = 0;

        if (packagePart != null)
        {
          using (Stream stream = packagePart.GetStream())
            HdmbDocument.CopyStreamToStream(mem, stream);
          package.CreateRelationship(packagePart.Uri, TargetMode.Internal, Resources.ExtTypeRelationShipType);
        }
      }

      // Static values come first, then the queued iterations; _currentIteration is cleared last so
      // it is not queued again.
      SaveStaticValues(package);
      SaveFinishedIterations(package);

      _currentIteration = null;
    }

    #region IHdmbComponent

    IHdmbValueGroup IHdmbComponent.StaticValues => GetStaticVal();

    /// <summary>
    /// Gets or sets the subsystem name of this component. The subsystem name is stored as a tag.
    /// </summary>
    public string GroupName
    {
      get
      {
        var tags = GetSimilarTags(ConventionalNameSubsystem);
        // Returns a name only if exactly one subsystem tag exists; with none or several it returns
        // null.
        return (tags?.Count == 1) ? tags[0] : null;
      }

      set
      {
        var tags = GetSimilarTags(ConventionalNameSubsystem);
        // A subsystem name can be set only once. The value must start with the SUBSYSTEM prefix.
        if (null != tags && tags.Count > 0)
          throw new System.InvalidOperationException("This component has already registered a subsystem name [" + tags[0] + "]");

        if (!value.StartsWith(ConventionalNameSubsystem))
          throw new System.ArgumentException("Invalid subsystem name [" + value + "]");

        RegisterTag(value);
      }
    }
    #endregion

    private HdmbGroup CreateHdmbGroup(XmlElement xmlElement)
    {
      HdmbGroup type = new HdmbGroup(xmlElement);
      UnityContainer?.BuildUp(type);
      return type;
    }

    private HdmbGroup CreateGroup(string groupId, IMultilingualDictionary multilingualDictionary)
    {
      HdmbGroup type = new HdmbGroup(groupId, multilingualDictionary);
      UnityContainer?.BuildUp(type);
      return type;
    }
    #endregion Methods
  }
}
