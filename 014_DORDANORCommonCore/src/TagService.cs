using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.Common.Core
{
  /// <summary>
  /// Provides methods to associate tags to a taggable entity
  /// </summary>
  public static class TagService
  {
    #region Public Methods and Operators

    /// <summary>
    /// The add tags.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <param name="tags">
    /// The tags.
    /// </param>
    /// <typeparam name="TEntity">
    /// Taggable entity type.
    /// </typeparam>
    /// <typeparam name="TTag">
    /// Tag type.
    /// </typeparam>
    public static void AddTags<TEntity, TTag>(
      TEntity entity,
      IEnumerable<TTag> tags)
      where TEntity : ITaggable<TTag>
    {
      // Tags are applied one by one; duplicates are left to the entity to handle.
      foreach (TTag tag in tags)
      {
        entity.Tag(tag);
      }
    }

    /// <summary>
    /// The add tags.
    /// </summary>
    /// <param name="entities">
    /// The entity array.
    /// </param>
    /// <param name="tags">
    /// The tags.
    /// </param>
    /// <typeparam name="TEntity">
    /// Taggable entity type.
    /// </typeparam>
    /// <typeparam name="TTag">
    /// Tag type.
    /// </typeparam>
    public static void AddTags<TEntity, TTag>(
      IEnumerable<TEntity> entities,
      IEnumerable<TTag> tags)
      where TEntity : ITaggable<TTag>
    {
      foreach (TEntity entity in entities)
      {
        // The same tag sequence is enumerated once per entity, so it must be re-enumerable.
        AddTags(entity, tags);
      }
    }

    /// <summary>
    /// The remove tags.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <param name="tags">
    /// The tags.
    /// </param>
    /// <typeparam name="TEntity">
    /// Taggable entity type.
    /// </typeparam>
    /// <typeparam name="TTag">
    /// Tag type.
    /// </typeparam>
    public static void RemoveTags<TEntity, TTag>(
      TEntity entity,
      IEnumerable<TTag> tags)
      where TEntity : ITaggable<TTag>
    {
      foreach (TTag tag in tags)
      {
        // Tags absent from the entity are left to the entity to handle.
        entity.UnTag(tag);
      }
    }

    /// <summary>
    /// The remove tags.
    /// </summary>
    /// <param name="entities">
    /// The entity array.
    /// </param>
    /// <param name="tags">
    /// The tags.
    /// </param>
    /// <typeparam name="TEntity">
    /// Taggable entity type.
    /// </typeparam>
    /// <typeparam name="TTag">
    /// Tag type.
    /// </typeparam>
    public static void RemoveTags<TEntity, TTag>(
      IEnumerable<TEntity> entities,
      IEnumerable<TTag> tags)
      where TEntity : ITaggable<TTag>
    {
      foreach (TEntity entity in entities)
      {
        // The tag sequence is enumerated once per entity, so it must be re-enumerable.
        RemoveTags(entity, tags);
      }
    }

    /// <summary>
    /// The has tag.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <param name="tag">
    /// The tag.
    /// </param>
    /// <typeparam name="TEntity">
    /// Taggable entity type.
    /// </typeparam>
    /// <typeparam name="TTag">
    /// Tag type.
    /// </typeparam>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public static bool HasTag<TEntity, TTag>(TEntity entity, TTag tag)
      where TEntity : ITaggable<TTag>
    {
      // Uses default equality of the tag type.
      return entity.Tags.Contains(tag);
    }

    /// <summary>
    /// The has tags.
    /// </summary>
    /// <param name="entity">
    /// The entity.
    /// </param>
    /// <param name="tags">
    /// The tags.
    /// </param>
    /// <typeparam name="TEntity">
    /// Taggable entity type.
    /// </typeparam>
    /// <typeparam name="TTag">
    /// Tag type.
    /// </typeparam>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public static bool HasTags<TEntity, TTag>(TEntity entity, IEnumerable<TTag> tags)
      where TEntity : ITaggable<TTag>
    {
      // Every tag is enumerated even after a miss; an empty tag list gives true.
      return tags.Aggregate(true, (current, tag) => current && HasTag(entity, tag));
    }

    #endregion
  }
}
