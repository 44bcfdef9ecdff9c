using System.Collections.Generic;

namespace Dordanor.Io.NeutralFile {

    /// <summary>
    /// The enumerator yields only child groups; properties, tables and comments are reached through
    /// Content.
    /// </summary>
    public interface IObjectGroup : IDocumentObject, IEnumerable<IObjectGroup> {

        /// <summary>
        /// Möglicherweise das Eltern <see cref="IObjectGroup"/>
        /// </summary>
        IObjectGroup Parent { get; set; }

        /// <summary>
        /// Holt einen <see cref="IList{IDocumentObject}" /> von allen von dieser Gruppe verwalteten <see cref="IDocumentObject"/> Objekten.
        /// </summary>
        IList<IDocumentObject> Content { get; }

        /// <summary>
        /// Holt die Einrückung der aktuellen Gruppe bzw. der in ihr enthaltenen <see cref="DocumentObject"/>.
        /// </summary>
        byte Level { get; }

        /// <summary>
        /// Gibt das erste gefundene Objekt mit dem angegeben Designator zurück, wenn dieses nicht vorhanden ist wird <c>null</c> zurückgegeben.
        /// </summary>
        /// <param name="designator">Zu suchender Designator.</param>
        /// <returns>Das erste der Member oder <c>null</c>.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Der angegebene Designator ist <c>null</c> oder leer.
        /// </exception>
        DocumentObject FirstOrNull(string designator);

        /// <summary>
        /// Gibt alle untergeordneten <see cref="IObjectGroup"/> als <see cref="IList{IObjectGroup}"/> unabhängig vom Designator zurück.
        /// </summary>
        IList<IObjectGroup> GetChildren();

        /// <summary>
        /// Gibt alle innerhalb dieser Gruppe mit dem gegebenen Designator enthaltenen <see cref="IObjectGroup"/> als <see cref="IList{IObjectGroup}"/> zurück.
        /// </summary>
        /// <param name="designator">Zu suchender Designator.</param>
        /// <returns></returns>
        IList<IObjectGroup> GetChildrenNamed(string designator);

        /// <summary>
        /// Gibt alle innerhalb dieser Gruppe mit einem anderen Designator enthaltenen <see cref="IObjectGroup"/> als <see cref="IList{IObjectGroup}"/> zurück.
        /// </summary>
        /// <param name="designator">Zu suchender Designator.</param>
        /// <returns></returns>
        IList<IObjectGroup> GetChildrenNotNamed(string designator);

        /// <summary>
        /// Gibt alle innerhalb dieser Gruppe enthaltenen <see cref="IObjectGroup"/> als <see cref="IList{IObjectGroup}"/> zurück,
        /// deren Designator mit dem angegebenen Designatorstart beginnen.
        /// </summary>
        /// <param name="designatorStartPart">Der Anfang des zu suchenden Designators.</param>

        IEnumerable<IObjectGroup> GetChildrenNameStartingWith(string designatorStartPart);

        /// <summary>
        /// Gibt alle innerhalb dieser Gruppe enthaltenen <see cref="Value"/> als <see cref="IList{Value}"/> zurück, 
        /// die eine mit dem angegebenen Designator verbundene <see cref="Property"/> als Member mit sich bringen.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        IList<Value> GetValues(string designator);

        /// <summary>
        /// Gibt alle innerhalb dieser Gruppe enthaltenen <see cref="Value"/>'s als typisierten <see cref="IList{Value}"/> zurück,
        /// die eine mit dem angegebenen Designator verbundene <see cref="Property"/> als Member mit sich bringen.
        /// </summary>
        /// <typeparam name="T">Der Typ der <see cref="Value"/>'s.</typeparam>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        IList<T> GetValuesOf<T>(string designator) where T : class;

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltenene <see cref="Value"/> als typisierten Wert zurück, 
        /// das mit einem <see cref="Property"/> mit gegebenem Designator verbunden ist.
        /// </summary>
        /// <typeparam name="T">Der Typ des <see cref="Value"/>.</typeparam>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        T GetFirstValueOf<T>(string designator) where T : class;

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        Value GetFirstValue(string designator);

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück, falls es existiert, ansonsten ein Nullreferrenz.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        T GetFirstValueOrNullOf<T>(string designator) where T : class;

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück, falls es existiert, ansonsten ein Nullreferrenz.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        Value GetFirstValueOrNull(string designator);

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="TextValue"/> von der <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        TextValue GetFirstTextValue(string designator);

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="TextValue"/> von der <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück, falls es existiert, ansonsten ein Nullreferrenz.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        TextValue GetFirstTextValueOrNull(string designator);

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="NumericValue"/> von der <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        NumericValue GetFirstNumericValue(string designator);

        /// <summary>
        /// Gibt das erste in dieser Gruppe enthaltene und mit einem <see cref="NumericValue"/> von der <see cref="Property"/> mit gegebenem Designator 
        /// verbundene Value zurück, falls es existiert, ansonsten ein Nullreferrenz.
        /// </summary>
        /// <param name="designator">Der Designator des zu suchenden Member.</param>
        NumericValue GetFirstNumericValueOrNull(string designator);

        /// <summary>
        /// Gibt die Property mit dem angegebenen Designator aus der Liste der Members zurück.
        /// </summary>
        /// <param name="designator">Designator.</param>
        Property this[string designator] { get; }

        #region tables

        /// <summary>
        /// Fügt der Gruppe ein neues Objekt hinzu.
        /// </summary>
        void Add(IDocumentObject documentObject);

        #endregion

        #region find objects

        /// <summary>
        /// Sucht nach <see cref="IDocumentObject"/> im <see cref="Content"/> der aktuellen Gruppe, deren Designator mit dem angegebenen
        /// String beginnt. Das erste gefundene Objekt wird zurück gegeben.
        /// </summary>
        /// <returns>Gefundenes <see cref="IDocumentObject"/> oder <c>null</c>, wenn keines vorhanden.</returns>
        IDocumentObject GetFirstDocumentObjectOfDesignator(string designatorToSearch);

        /// <summary>
        /// Sucht nach einem <see cref="IDocumentObject"/> im <see cref="Content"/> der aktuellen Gruppe, mit der gesetzten ObjectId.
        /// </summary>
        /// <returns>Gefundenes <see cref="IDocumentObject"/> oder <c>null</c>, wenn keine vorhanden.</returns>
        IDocumentObject GetDocumentObjectOfDesignator(ObjectId objId);
        #endregion

        #region tables

        /// <summary>
        /// Gibt die Tabellen in dieser/ n aktuellen Gruppe als <see cref="IList{ITable}"/> zurück.
        /// </summary>
        IList<ITable> Tables { get; }

        /// <summary>
        /// Gibt die erste Tabelle in dieser Gruppe zurück, deren Designatur mit dem angegeben Tabellennamenanfang beginnt.
        /// </summary>
        /// <param name="designatorPrefix">Tabellenname der gesucht wird.</param>
        /// <returns><see cref="ITable"/> mit der angegebenen Designator.</returns>
        ITable GetFirstTableStartingWith(string designatorPrefix);

        /// <summary>
        /// Gibt die erste Tabelle in dieser Gruppe zurück, deren Designatur mit dem angegeben Tabellennamenanfang beginnt oder ein Nullreferrenz,
        /// falls keine vorhanden ist.
        /// </summary>
        /// <param name="designatorPrefix">Tabellenname der gesucht wird.</param>
        /// <returns><see cref="ITable"/> mit der angegebenen Designator oder <c>null</c>.</returns>
        ITable GetFirstTableOrNullStartingWith(string designatorPrefix);

        #endregion

        #region util

        /// <summary>
        /// Iteriert durch die enthaltenen <see cref="IDocumentObject"/> dieser Gruppe und gibt alle Objekte des spezifizierten
        /// Typen der aktuellen Gruppte als <see cref="IList{T}"/> zurück.
        /// </summary>
        /// <typeparam name="T">Der Typ der zu suchenden Objekte.</typeparam>
        IList<T> ListAllInstancesOfTypeRecursively<T>();
        #endregion

    }
}
