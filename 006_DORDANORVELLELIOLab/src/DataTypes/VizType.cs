namespace DORDANOR.VELLELIO.Lab.DataTypes
{
  /// <summary>
  /// Abstract base class for all visible types.
  /// </summary>
  public abstract class VizType : VizTypeBase, IObservableListener
  {
    private UnitCategory _unitCategory;
    private string _origUnit;
    private Observable<string> _unit = new Observable<string>();

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    protected VizType()
    {
      // only for serialization
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="parent"> the parent of this new instance</param>
    internal VizType(VizTypeArray parent) : base(parent)
    {
      // can not use the (unit) property, because this is overridden (in VizTypeSingle<>) and casts to 
      // the wrong (not parent) type.
      Unit.Value = parent.Unit;
    }

    public override void Dispose()
    {
      base.Dispose();
      // Pool and unit-less categories are not disposed here. Setting the property to null
      // afterwards unregisters this listener from all four category observables.
      if (!UnitManager.IsPoolUnitCategory(UnitCategory) && !UnitManager.IsUnitLessCategory(UnitCategory))
      {
        UnitCategory.Dispose();
      }
      UnitCategory = null;
      Unit.Dispose();
    }

    /// <summary>
    /// The current unit that is used to display.
    /// </summary>
    public Observable<string> Unit
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return _unit; }
    }
    
    /// <summary>
    /// Sets/Gets the unit category for this item.
    /// If this object value is unit dependent and has unit categories, account the following:
    /// The <see cref="OrigUnit"/> property is the source/start point for proper unit conversion.
    /// Only if this instances <see cref="OrigUnit"/> value is set, the following will happen:
    /// This device will set the <see cref="OrigUnit"/> value to the <see cref="Unit"/>, when the catagory
    /// is set -> As fresh start.
    /// When the category gets changed -> do the conversion
    /// </summary>
    public UnitCategory UnitCategory
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return _unitCategory; }
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        // Comparing by reference makes re-assigning the same category a no-op, so the listener is
        // never registered twice.
        if (!ReferenceEquals(_unitCategory, value))
        {
          // We unregister from the old unit category but no longer reset
          // the unit to OrigUnit. Convert values and change unit if necessary.
          if (_unitCategory!= null)
          {
            _unitCategory.CurrentUnit.Unregister(this);
            _unitCategory.MaxDecimalPlaces.Unregister(this);
            _unitCategory.UseScientificAbove.Unregister(this);
            _unitCategory.UseScientificBelow.Unregister(this);
          }
          _unitCategory = value;
          if (_unitCategory != null)
          {
            SetUnitFromUnitGroup();

            _unitCategory.CurrentUnit.Register(this);
            _unitCategory.MaxDecimalPlaces.Register(this);
            _unitCategory.UseScientificAbove.Register(this);
            _unitCategory.UseScientificBelow.Register(this);
          }
        }
      }
    }

    private void SetUnitFromUnitGroup()
    {
      // With no current unit, Unit and the values keep their present state.
      if (UnitCategory.CurrentUnit.Value!=null)
      {
        // write out in original unit
        MapOriginalValues(true);
        // Update (change) unit value. So far no conversion. When the Map
        // Function is called, all values and limits will be converted.
        Unit.Value = BracketName2Unit(UnitCategory.CurrentUnit.Value.BracketName);
      }
    }

    /// <summary>Sets the source, the value is read from.</summary>
    /// <param name="unit">The observable value to use as the source for the unit.</param>
    protected void SetUnit(Observable<string> unit)
    {
      // Replaces the instance returned by Unit. Dispose disposes whichever instance is current.
      _unit = unit;
    }

    /// <summary>
    /// Restores the unit to its original (lab-value) unit.
    /// </summary>
    /// <remarks>This will trigger the explicit writing of the value.</remarks>
    public void RestoreFromOriginalUnit()
    {
      // The category stays as it is, so a later change of its current unit converts again.
      Unit.Value = OrigUnit;
      // reset all converted values also         
      MapOriginalValues(true);
    }

    /// <summary>
    /// Turns a bracket name (e.g. "[mm]") into the unit name (e.g. "mm")
    /// </summary>
    /// <param name="bracketName">The bracket name to parse (may not be null (is not verified)).</param>
    protected string BracketName2Unit(string bracketName)
    {
      // All brackets are removed wherever they occur: "[mm]" gives "mm", and "[m[m]]" also gives
      // "mm". A null argument throws NullReferenceException.
      return bracketName.Replace("[", string.Empty).Replace("]", string.Empty);
    }

    /// <summary>
    /// The original value of the <see cref="Unit"/> property. 
    /// Use this, to get the unit of the original (not converted value).
    /// Changes to the original unit and values for the conversion
    /// must be applied to this instance.
    /// A change to this unit will be reflected to the property <see cref="Unit"/>
    /// when the <see cref="UnitCategory"/> is not set (for non pool units).
    /// <seealso cref="Unit"/>
    /// <seealso cref="UnitCategory.CurrentUnit"/>
    /// </summary>
    public virtual string OrigUnit
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return _origUnit; }
      set
      {
        _origUnit = value;
        // While a category is set, the category's current unit drives Unit, and this setter only
        // stores the value.
        if (UnitCategory==null)
        {
          Unit.Value = value;                    
        }
      }
    }

    /// <summary> Changes/Applies the value of the member variable to its representation with the current unit.</summary>
    /// <param name="pc">Set to <b>true</b> to raise the Changed event, otherwise <b>false</b>.</param>
    public override void PropagateChanges(bool pc)
    {
      // no explicit write, see Commit()
    }
    
    /// <summary>
    /// Write the values back to the Unit Category. This must be overridden in inheriting classes,
    /// so the xtra values can be written (if the unit is also written.), and all value properties.
    /// </summary>
    /// <param name="create">if <b>true</b> a new unit category will be created, if it does not exist was yet</param>
    protected virtual void MapOriginalValues(bool create)
    {
      // see also VizTypeSingle<>, VizTypeArray<>            
    }
    #region Implementation of IObservableListener
    /// <summary>
    /// Notify this instances of changes to the registered observables.
    /// </summary>
    public void ObservableChangedCallback(object sender)
    {     
      // Only a change of the current unit resets the unit. Decimal-place and scientific-threshold
      // changes just remap the values. UnitCategory is not null here, because the setter
      // unregisters before the field is replaced.
      if (ReferenceEquals(sender,UnitCategory.CurrentUnit))
      {
        // The user changed the unit via the unitspopup.
        // set units and propagate to all elements
        SetUnitFromUnitGroup();
      }
      else
      {
        // gets called also from max# decimals
        MapOriginalValues(true);
      }      
    }

    #endregion
  }
  /// <summary>
  /// Abstract base for all lists of elements.
  /// </summary>
  public abstract class VizTypeArray : VizType
  {
    /// <summary>
    /// Get an iteration of all elements.
    /// </summary>
    /// <param name="i">the zero based index of the element to get. </param>
    /// <returns> the element at the given location.</returns>
    public abstract VizTypeSingle GetIteration(int i);
    /// <summary>
    /// Adds the single value to the list. If the list is empty it adds a vizsetting with one value.
    /// If the first vizsettings in the list is a single value, add the value. If the first vizsettings is an array
    /// add the value as a new iteration value.
    /// </summary>
    /// <param name="singValue">the value to add to the vizsetting</param>
    public abstract void AddValue(object singValue);

    /// <summary>
    /// The elements.
    /// </summary>
    /// <value>A list of elements of type <see cref="VizTypeArray{T}"/>.</value>
    public System.ComponentModel.IBindingList Elements {get;set;}

    /// <summary>
    /// Creates the abstract VizType array.
    /// </summary>
    protected VizTypeArray()
    {
    }
  }
  /// <summary>
  /// Holds a list of <see cref="VizTypeSingle"/>
  /// </summary>
  /// <typeparam name="T"> the real type</typeparam>
  public abstract class VizTypeArray<T> : VizTypeArray
  {
    /// <summary>
    ///  These are the iterations. This is an inverted list. That is the value of the first entry 
    /// is present in the first array of the <see cref="Elements"/>
    /// </summary>
    private readonly System.Collections.Generic.List<VizTypeSingle<T>> _iterations = new System.Collections.Generic.List<VizTypeSingle<T>>();

    /// <summary>
    /// Creates a new instance
    /// </summary>
    protected VizTypeArray()
    {
      // The new Elements getter casts base.Elements to this list type. Assigning another
      // IBindingList through the base property makes that getter throw.
      Elements = new System.ComponentModel.BindingList<VizTypeSingleNumeric<T>>();
    }
    /// <summary>
    /// The list of data. This list holds "non-inverted" columns.
    /// The first entry in the two dimensional value.Value list are all entries of the data list
    /// which are the first iteration and so on.
    /// </summary>
    /// <value>A list of elements of type <see cref="VizTypeSingleNumeric{T}"/>.</value>
    public new virtual System.ComponentModel.BindingList<VizTypeSingleNumeric<T>> Elements
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return (System.ComponentModel.BindingList<VizTypeSingleNumeric<T>>)base.Elements; }
      set { base.Elements = value; }
    }
    /// <summary>
    /// Disposes any managed resources.
    /// </summary>
    public override void Dispose()
    {
      // The base part is disposed first, then the columns and then the iterations.
      base.Dispose();
      foreach (VizTypeSingleNumeric<T> s in Elements)
      {
        s.Dispose();
      }
      Elements.Clear();
      foreach (VizTypeSingle<T> s in _iterations)
      {
        s.Dispose();
      }
      _iterations.Clear();
    }

    /// <summary>
    /// Adds the values to form a "row" of the table. 
    /// The first value is the value, which should be saved in the "rows" first column. Second in the second, etc.
    /// This class is also able to handle "non-standard series", in which case there are missing items in the
    /// <see cref="Elements"/>
    /// </summary>
    /// <param name="array">the next 'row'.</param>
    public void AddIteration(T[] array)
    {            
      // the column of Elements holds the original values.
      for (int i = 0; i < array.Length; i++)
      {
        // A row longer than Elements creates a new column holding just this value. A shorter row
        // leaves the later columns one value behind, which gives a non-standard series. Example: 2
        // columns and a 3-value row give columns 0 and 1 one more value each, plus a new column 2
        // with one value.
        if (Elements.Count<=i)
        {
          VizTypeSingleNumeric<T> element = CreateElement(i, array[i]);
          Elements.Add(element);
        }
        else
        {
          Elements[i].OrigValue.Add(array[i]);
        }
      }
      // the iterations table must be kept in synch.
      VizTypeSingle<T> newiteration = CreateElement(_iterations.Count, default(T));
      // this sets a link in VizTypeSingle, so that the VizTypeSingle
      // keeps a reference to this array value, for conversion.
      newiteration.SetSeries(array);
      _iterations.Add(newiteration);
    }

    /// <summary>Factory, to create an instance of a derived type</summary>
    /// <returns>a new instance of <see cref="VizType"/> of type T</returns>
    /// <param name="i">the index number</param>
    /// <param name="value">the value to set</param>
    /// <remarks>This is a roll to make the Copy constructor able to add derived classes (virtual method)</remarks>
    protected abstract VizTypeSingleNumeric<T> CreateElement(int i, T value);

    /// <summary>
    /// Adds a <paramref name="singValue"/> value to the list. Adds a vizsetting with one value...
    /// </summary>
    /// <param name="singValue">the value to add.</param>
    public void AddValue(T singValue)
    {
      VizTypeSingleNumeric<T> newValue = CreateElement(Elements.Count, singValue);
      Elements.Add(newValue);
      // the iteration table must be kept on synch
      for (int i = 0; i < newValue.OrigValue.Count; i++)
      {
        if (_iterations.Count <= i)
        {
          VizTypeSingle<T> newIteration = CreateElement(i, newValue.OrigValue[i]);
          _iterations.Add(newIteration);
        }
        else
        {
          _iterations[i].OrigValue.Add(newValue.OrigValue[i]);
        }
      }
    }

    /// <summary>
    /// Get an iteration of all elements.
    /// </summary>
    /// <param name="i">the zero based index of the element to get. </param>
    /// <returns> the element at the given location.</returns>
    /// <remarks>The value of the first iteration is stored at the first "column" of the elements.</remarks>
    public override VizTypeSingle GetIteration(int i)
    {
      VizTypeSingle result = null;
      // An index at or past the end gives null. A negative index passes this check and throws from
      // the list indexer.
      if (i < _iterations.Count)
      {
        result = _iterations[i];
      }
      return result;
    }
    #region Implementation of ISettings

    /// <summary>
    /// Gets the element by the given path.
    /// </summary>
    /// <param name="name">the pathname</param>
    /// <returns> The requested element</returns>
    public override VizTypeBase GetVizTypeByPathname(string name)
    {
      // A name that is not an integer throws FormatException. An index past the end gives null.
      int index = int.Parse(name);
      return GetIteration(index);
    }
    #endregion

    /// <summary> Append to string builder.</summary>
    /// <param name="sb">the stringbuilder to append to</param>    
    public override void AppendAsCSVString(System.Text.StringBuilder sb)
    {
      // The base header comes first, followed by one line per column.
      base.AppendAsCSVString(sb);
      sb.Append(System.Environment.NewLine);
      foreach (VizTypeSingleNumeric<T> element in Elements)
      {
        element.AppendAsCSVString(sb);
        sb.Append(System.Environment.NewLine);
      }
    }

    /// <summary>Refreshes this instance, using the values of the source instance. The instance will be changed, so that it will have
    /// the same value as the <paramref name="source" /></summary>
    /// <param name="source">The source which is considered "the truth". This is unchanged after the call.</param>
    public override void Refresh(VizTypeBase source)
    {
      VizTypeArray<T> src = (VizTypeArray<T>)source;
      Elements.RaiseListChangedEvents = false;
      bool structureChanged = false;
      if (src.Elements.Count<Elements.Count)
      {
        // This loop ends only if each RemoveFromTree call shrinks Elements. Through RemoveChild,
        // that also strips the column from every iteration.
        while(src.Elements.Count<Elements.Count)
        {
          Elements[Elements.Count-1].RemoveFromTree();
        }
        structureChanged = true;
      }
      else if (src.Elements.Count>Elements.Count)
      {
        while(src.Elements.Count>Elements.Count)
        {
          // The source's element object is moved over, not copied, and given this instance as
          // parent.
          VizTypeSingleNumeric<T> element = src.Elements[Elements.Count];
          Elements.Add(element);
          element.Parent = this;
        }
        structureChanged = true;
      }

      for (int s = 0; s < Elements.Count;s++)
      {
        // can not use copy because the Parent value gets changed... hm.
        // thus fiddle in the source of the refresh operation.
        T[] values = src.Elements[s].OrigValue.ToArray();
        Elements[s].SetSeries(values);
        // Loop to the longer of the two lengths. Iterations beyond this column's values are kept,
        // and iterations it lacks are created.
        for (int i = 0; i < System.Math.Max(_iterations.Count, values.Length); i++)
        {
          if (_iterations.Count <= i)
          {
            _iterations.Add(CreateElement(i, values[i]));
            continue;
          }
          // With more than one column, iteration notifications are switched off on the first
          // column and back on at the last, so each iteration changes once per refresh. With a
          // single column they stay on.
          if (Elements.Count>1 && s==0)
            // prevent the setting from getting notified in unnecessary manner
            _iterations[i].PropagateChanges(false);
          // restore notification
          if (Elements.Count>1 && s==Elements.Count-1)
            _iterations[i].PropagateChanges(true);
          // should have the same number of items ...
          if (i < values.Length)
          {
            if (_iterations[i].OrigValue.Count > s)
            {
              _iterations[i].OrigValue.RemoveAt(s);
            }
            // Value i of column s goes to position s of iteration i. Any old value there is
            // removed first. Min clamps to the end, so an iteration with 2 values and s=3 gets the
            // value appended at index 2.
            _iterations[i].OrigValue.Insert(System.Math.Min(s, _iterations[i].OrigValue.Count),values[i]);
          }
        }
      }
      Elements.RaiseListChangedEvents = true;
      // free the memory
      src.Elements.Clear();
      // Bindings are reset only when the column count changed. Value-only changes stay silent,
      // because list events were off.
      if (structureChanged)
      {
        // need to signal an forced reload, because we changed the content of this instance
        Elements.ResetBindings();
      }
    }

      /// <summary>
      /// Find those elements which exist in <paramref name="list"/> and do not exist in this instance or which
      /// are of different type.
      /// </summary>
      /// <returns> A list of values which are either not contained in the original set or of another type as they are in the original set.</returns>
      /// <remarks> Arrays must have different length to be unequal, The length or differences in arrays are not considered a different type. -It must be a different array.</remarks> 
      /// <param name="source">The set of data to compare against</param>
      /// <param name="list">A list of found locations. This list will be extended with elements which could not be found.</param>

      internal override System.Collections.Generic.List<VizTypeBase> CompareAndGetExcessive(VizTypeBase source, System.Collections.Generic.List<VizTypeBase> list)
      {
        if (list ==null)
        {
          list = new System.Collections.Generic.List<VizTypeBase>();
        }
        // When the source does not match, this whole subtree is reported. Otherwise only the
        // trailing columns beyond the source's count are reported, and shared columns are not
        // compared.
        if (!Matches(source))
        {
          GetAllRecursively(list);
        }
        else
        {
          VizTypeArray<T> src = (VizTypeArray<T>)source;
          if (src.Elements.Count<Elements.Count)
          {
            for(int i = src.Elements.Count;i <Elements.Count;i++)
            {
              list.Add(Elements[i]);
            }
          }
        }
        return list;
      }

      /// <summary>
      /// Recursively adds all represented children/elements to the list and returns the list.
      /// </summary>
      /// <param name="list">An list of elements or <b>null</b></param>
      /// <returns>The list provided as parameter or the created list, if list was null. In the later case the list will hold <b>this</b>, at least.</returns>
      public override System.Collections.Generic.List<VizTypeBase> GetAllRecursively(System.Collections.Generic.List<VizTypeBase> list)
      {
        if (list == null)
        {
          list = new System.Collections.Generic.List<VizTypeBase>();
        }
        // This instance is added before its columns, so the list runs parent first.
        list.Add(this);
        foreach (VizTypeSingleNumeric<T> item in Elements)
        {
          item.GetAllRecursively(list);
        }
        return list;
      }

      /// <summary>Checks if this array holds elements of type <typeparamref name="TContainedType"/></summary>
      /// <returns><b>true</b> if one of its elements is assignable to type <typeparamref name="TContainedType"/>.</returns>
      /// <typeparam name="TContainedType">The type to check elements against.</typeparam>
      public override bool HasElementsOfType<TContainedType>()
      {
         // Only the columns are checked, never this instance itself.
         foreach (VizTypeSingleNumeric<T> element in Elements)
         {
           if (typeof(TContainedType).IsInstanceOfType(element))
           {
             return true;
           }
         }
         return false;
      }

    /// <summary>Removes the <paramref name="element"/> from its parent </summary>
    /// <param name="element">The element.</param>
      protected override void RemoveChild(VizTypeBase element)
      {
        // An element of another type throws InvalidCastException. One not in the list changes
        // nothing.
        int index = Elements.IndexOf((VizTypeSingleNumeric<T>)element);
        if (index >=0)
        {
          // The column index is removed from every iteration before the element itself goes, so
          // iteration positions stay aligned with Elements.
          foreach(VizTypeSingle<T> it in _iterations)
          {
            if (it!=null && it.OrigValue.Count > index)
            {
              it.OrigValue.RemoveAt(index);
            }
          }
          Elements.RemoveAt(index);
          ((VizTypeSingleNumeric<T>)element).UnitCategory = null;
          element.Parent = null; // prevents further change propagation
        }

      }
  }
}
