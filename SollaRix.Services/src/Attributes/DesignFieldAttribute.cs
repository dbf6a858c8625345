using System;

namespace SollaRix.Services.Attributes
{
    /// <summary>
    /// Если поле, помеченное этим атрибутом, входит в состав контейнера — в дизайн добавляется только её значение.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DesignFieldAttribute : Attribute
    {
    }
}
