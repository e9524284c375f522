// Stand-in for msgpack-unity's MsgPack.ObjectPacker: Pack and Unpack hand on to the MessagePack package.
// Like ObjectPacker, it writes an object as a map of all its instance fields by name (private ones
// and the backing fields of private setters too) and reads it back without calling a constructor,
// so the save classes, which have neither public setters nor parameterless constructors, round-trip.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;

namespace MsgPack
{
    /// <summary>
    /// Pack writes an object with the MessagePack-CSharp serializer, and Unpack reads it back the
    /// same way. Types the built-in resolvers do not take go to FieldFormatter. FieldFormatter
    /// lists the instance fields of the type and its base types, skips [NonSerialized] ones, and
    /// writes them as a map from name to value. On reading, it fills an object made without a
    /// constructor, skips names it does not know, and leaves missing fields at their defaults.
    /// </summary>
    public class ObjectPacker
    {
        private static readonly MessagePackSerializerOptions Options = MessagePackSerializerOptions.Standard.WithResolver(
            CompositeResolver.Create(
                NativeDateTimeResolver.Instance,
                BuiltinResolver.Instance,
                DynamicEnumResolver.Instance,
                DynamicGenericResolver.Instance,
                FieldResolver.Instance));

        public byte[] Pack(object o)
        {
            return MessagePackSerializer.Serialize(o.GetType(), o, Options);
        }

        public T Unpack<T>(byte[] buf)
        {
            return MessagePackSerializer.Deserialize<T>(buf, Options);
        }

        /// <summary>Takes every type the package's resolvers before it leave: the game's classes and structs.</summary>
        private sealed class FieldResolver : IFormatterResolver
        {
            public static readonly FieldResolver Instance = new FieldResolver();

            public IMessagePackFormatter<T> GetFormatter<T>()
            {
                return FieldFormatter<T>.Instance;
            }
        }

        private sealed class FieldFormatter<T> : IMessagePackFormatter<T>
        {
            public static readonly FieldFormatter<T> Instance = new FieldFormatter<T>();
            private readonly Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();

            private FieldFormatter()
            {
                for (Type type = typeof(T); type != null && type != typeof(object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsNotSerialized && !fields.ContainsKey(field.Name))
                        {
                            fields.Add(field.Name, field);
                        }
                    }
                }
            }

            public void Serialize(ref MessagePackWriter writer, T value, MessagePackSerializerOptions options)
            {
                if (value == null)
                {
                    writer.WriteNil();
                    return;
                }
                writer.WriteMapHeader(fields.Count);
                foreach (FieldInfo field in fields.Values)
                {
                    writer.Write(field.Name);
                    MessagePackSerializer.Serialize(field.FieldType, ref writer, field.GetValue(value), options);
                }
            }

            public T Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
            {
                if (reader.TryReadNil())
                {
                    return default(T);
                }
                object value = FormatterServices.GetUninitializedObject(typeof(T));
                int count = reader.ReadMapHeader();
                for (int i = 0; i < count; i++)
                {
                    FieldInfo field;
                    if (fields.TryGetValue(reader.ReadString(), out field))
                    {
                        field.SetValue(value, MessagePackSerializer.Deserialize(field.FieldType, ref reader, options));
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
                return (T)value;
            }
        }
    }
}
