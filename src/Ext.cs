namespace MivaDor.Extensions {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using Types;

    // ReSharper disable InvokeAsExtensionMethod

    /// <summary>
    /// <para><strong>Ext</strong> (or, <em><strong>Ext</strong>ension methods</em>) is a garbage dump <strong>static</strong> class which consolidates methods that offer some useful functionality over existing classes - representation, type conversions, path and file calculations, non-parameterized convenient method overloads (e.g. <c>Foo(String.Empty)</c> ≡ <c>Foo()</c> and such), etc.</para>
    /// <para>This class has a sheer volume of <strong>extension methods</strong>, and this scale is intentional. It is, politely speaking, covering a lot of basic ground - and yet, stuff you'll find in this class is generic and sometimes elegant enough so it could help you avert bad design and ruin your flow, both of which are <em>possible</em> by using existing compound functions. (N.B.: <strong>Ext</strong> is not a <em>recommendation</em> to use extension methods, it is merely a <em>repository</em>.)</para>
    /// <para>Most of these methods are fairly documented by their syntax alone, making discovery in the Intellisense tooltip menu hopefully sufficient for all but the most untrivial cases. Whenever feasible, lambda expressions are used to simplify query methods, to at least the point it still makes sense syntactically or logically. You won't find such things in this class: LINQ provides a very good foundation for query statements, and <strong>Ext</strong> simply completes syntax in a handful of extremely minor cases.</para>
    /// </summary>
    public static class Ext {
        #region Iterator, Action and Control Flow
        #region Iterator
        public static bool AddIfDistinct<T>(this IList<T> list, T obj) {
            var result = !list.Contains(obj);
            if(result) {
                list.Add(obj);
            }

            return result;
        }

        public static bool SetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue value) {
            if(dic.ContainsKey(key)) {
                dic[key] = value;
                return true;
            } else {
                dic.Add(key, value);
                return false;
            }
        }

        public static bool ContainsInvariant(this IEnumerable<String> strings, String sub) => (strings != null) && strings.Any(sub.EqualsInvariant);

        [AssertionMethod]
        public static bool AnySafe<T>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] this IEnumerable<T> enumerable, Func<T, bool> predicate) => (enumerable != null) && enumerable.Any(predicate);

        [AssertionMethod]
        public static bool AnySafe<T>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] this IEnumerable<T> enumerable) => (enumerable != null) && enumerable.Any();

        public static int FindIndex<T>(this IList<T> list, Func<T, bool> predicate) {
            for(var i = 0; i < list.Count; i++) {
                if(predicate(list[i])) {
                    return i;
                }
            }

            return -1;
        }

        public static int FindLastIndex<T>(this IList<T> list, Func<T, bool> predicate) {
            for(var i = list.Count - 1; i >= 0; i--) {
                if(predicate(list[i])) {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets the last index of this <see cref="IList{T}"/>.
        /// </summary>
        /// <remarks>
        /// <para>The index accessed is the index of the literal last element. This means <em>in the case of an empty collection, the index will be invalid</em>. Additionally, if there are <see langword="null"/> elements at the end of the collection, the index of those will be returned even though the <em>minimal Count property value for this is ignored</em> (<em>last index = last element index, and not maximum index containing non-null reference data.</em>)</para>
        /// </remarks>
        /// <typeparam name="T">
        /// The type of the enumerable collection.
        /// </typeparam>
        /// <param name="list">
        /// The collection.
        /// </param>
        /// <returns>
        /// The index of the last element in this collection.
        /// </returns>
        public static int LastIndex<T>(this IList<T> list) => list.Count - 1;

        /// <summary>
        /// Returns the last index of this <see cref="System.Array"/>.
        /// </summary>
        /// <typeparam name="T">
        /// The type contained in this array.
        /// </typeparam>
        /// <param name="array">
        /// The array to get the index from.
        /// </param>
        /// <param name="dimension">
        /// The dimension to get the index for (i.e. the index of rows, columns, or other n-dimensional data).
        /// </param>
        /// <returns>
        /// The index representing the last index of the desired dimension in this array.
        /// </returns>
        /// <exception cref="IndexOutOfRangeException">
        /// Argument <paramref name="dimension"/> is less than zero or equal or greater than the array rank.
        /// </exception>
        public static int LastIndex<T>(this T[] array, int dimension = 0) => array.GetUpperBound(dimension);
        #endregion
        #region Action
        /// <summary>
        /// Gets the value of the key-value pair or a default value.
        /// </summary>
        /// <typeparam name="TKey">
        /// Type of dictionary keys.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// Type of dictionary values.
        /// </typeparam>
        /// <param name="dic">
        /// The <see cref="IDictionary{TKey,TValue}"/> to find the key in.
        /// </param>
        /// <param name="key">
        /// The key to find in the given <see cref="IDictionary{TKey,TValue}"/>.
        /// </param>
        /// <param name="defaultValue">
        /// The default value to return if the <see cref="IDictionary{TKey,TValue}"/> does not contain the provided key, or is itself <see langword="null"/>.
        /// </param>
        /// <returns>
        /// The value of the key-value pair assigned to this key, or the <paramref name="defaultValue"/> value if the key doesn't exist in the dictionary (or the dictionary itself is missing).
        /// </returns>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue defaultValue = default(TValue)) {
            // TryGetValue overwrites ret with the type default on a miss, so it is set back to
            // defaultValue.
            var ret = defaultValue;

            if(dic == null || !dic.TryGetValue(key, out ret)) {
                ret = defaultValue;
            }

            return ret;
        }

        /// <summary>
        /// Gets the value of the list element at the specified index, or a default value if the index is out of range.
        /// </summary>
        /// <typeparam name="TValue">
        /// The type of elements contained in the given <see cref="IList{T}"/>.
        /// </typeparam>
        /// <param name="list">
        /// <para>The <see cref="IList{T}"/> to take from.</para>
        /// </param>
        /// <param name="index">
        /// <para>The zero-based index of the element to be retrieved.</para>
        /// </param>
        /// <param name="defaultValue">
        /// <para>The default value to return if the provided index is out of range.</para>
        /// </param>
        /// <returns>
        /// <para>The value at the desired <paramref name="index"/>, or <paramref name="defaultValue"/> if the index is invalid (greater than or equal to element count).</para>
        /// </returns>
        public static TValue GetValueOrDefault<TValue>(this IList<TValue> list, int index, TValue defaultValue = default(TValue)) {
            // Only the upper bound is checked; a negative index still reaches the indexer.
            if(list.Count - 1 >= index) {
                return list[index];
            } else {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the value of the list element at the specified index, or the value of the last element if the index is out of range.
        /// </summary>
        /// <typeparam name="TValue">
        /// The type of elements contained in the <see cref="IList{T}"/>.
        /// </typeparam>
        /// <param name="list">
        /// The <see cref="IList{T}"/> to take from.
        /// </param>
        /// <param name="index">
        /// The zero-based index of the desired element in the list.
        /// </param>
        /// <returns>
        /// The value at the desired index, or the last element if the index is out of range.
        /// </returns>
        public static TValue GetValueOrLast<TValue>(this IList<TValue> list, int index) {
            // Any index past the end yields the last element; an empty list makes Last throw.
            if(index <= list.Count - 1) {
                return list[index];
            } else {
                return list.Last();
            }
        }

        /// <summary>
        /// Skips a given number of elements at the end of this <see cref="IEnumerable{T}"/> sequence.
        /// </summary>
        /// <typeparam name="T">
        /// The type of elements in the sequence.
        /// </typeparam>
        /// <param name="enumerable">
        /// The collection to skip elements from.
        /// </param>
        /// <param name="index">
        /// The number of elements to skip at the end of the sequence.
        /// </param>
        /// <returns>
        /// The new <see cref="IEnumerable{T}"/> sequence without its last <paramref name="index"/> elements.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="enumerable"/> is <see langword="null"/>.</exception>
        public static IEnumerable<T> SkipLast<T>(this IEnumerable<T> enumerable, int index) {
            var array = enumerable as T[] ?? enumerable.ToArray();
            // A count larger than the length makes the bound negative, so nothing is returned.
            // Example: 5 elements, skip 2, yields elements 0 to 2.
            for(var i = 0; i < array.Length - index; i++) {
                yield return array[i];
            }
        }

        /// <summary>
        /// Gets the element sequence, by returning a sequence of all element pairs.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the input and output sequence.
        /// </typeparam>
        /// <param name="enumerable">
        /// The input sequence.
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> containing objects of type <see cref="Pair{T}"/>, created using two consecutive elements from the input sequence.
        /// </returns>
        public static IEnumerable<Pair<T>> GetPairs<T>(this IEnumerable<T> enumerable) {
            // Fewer than two elements produce no pairs; n elements give n - 1 pairs.
            var array = enumerable as T[] ?? enumerable.ToArray();
            if(array.Length < 2) {
                yield break;
            }

            var prevValue = array.First();
            foreach(var value in array.Skip(1)) {
                yield return new Pair<T>(prevValue, value);
                prevValue = value;
            }
        }

        /// <summary>
        /// Fills a list with a given value.
        /// </summary>
        /// <typeparam name="T">
        /// The type contained in the list.
        /// </typeparam>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <param name="value">
        /// The value to fill the list with.
        /// </param>
        public static void Fill<T>(this IList<T> list, T value) {
            for(var i = 0; i < list.Count; i++) {
                list[i] = value;
            }
        }

        /// <summary>
        /// Converts an enumerable collection to a <see cref="HashSet{T}"/> (same actions as constructor, but serving a shorter syntax).
        /// </summary>
        /// <param name="enumerable">
        /// The <see cref="IEnumerable{T}"/> collection of target items.
        /// </param>
        /// <typeparam name="T">
        /// The type of items contained within the enumerable collection.
        /// </typeparam>
        /// <returns>
        /// A new <see cref="HashSet{T}"/> collection containing all distinct items from the target <paramref name="enumerable"/> sequence.
        /// </returns>
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> enumerable) => new HashSet<T>(enumerable);

        /// <summary>
        /// Joins this enumerable sequence elements using a given separator.
        /// </summary>
        /// <typeparam name="T">
        /// The type of elements in this sequence.
        /// </typeparam>
        /// <param name="enumerable">
        /// The sequence.
        /// </param>
        /// <param name="separator">
        /// The separator.
        /// </param>
        /// <returns>
        /// The string representing the joined elements of the target enumerable sequence.
        /// </returns>
        public static String JoinToString<T>(this IEnumerable<T> enumerable, String separator = ", ") => String.Join(separator, enumerable.ToArray());
        #endregion
        #region Control Flow
        /// <summary>
        /// Invokes a target action if it is not <see langword="null"/>.
        /// </summary>
        /// <param name="del">
        /// The target action.
        /// </param>
        /// <param name="parameters">
        /// Invocation parameters (simply leave blank).
        /// </param>
        [Obsolete("Use ?. syntactic sugar added in C# 6.0")]
        public static void InvokeSafe(this Delegate del, params object[] parameters) => del?.DynamicInvoke(parameters);

        /// <summary>
        /// <para>Tries to invoke this <see cref="Delegate"/> as many times as required, in a defined time interval.</para>
        /// </summary>
        /// <remarks>
        /// <para>If the parameter <paramref name="maxTries"/> is less or equal to zero, the target <see cref="Delegate"/> will be invoked <em>until it runs perfectly</em>. By to all standards and applications, this is considered a bad choice, but the ability to create recursive invocations is necessary for finely-tuned static error-potential methods.</para>
        /// <para>The errors are ignored in all cases, and it is impossible to see what occurred actually. For these purposes, you should strongly consider using a real method definition scheme, and not parameterized/recursive/parallelized <see cref="Delegate"/> invocations.</para>
        /// </remarks>
        /// <param name="del">
        /// The delegate to invoke.
        /// </param>
        /// <param name="maxTries">
        /// Total number of tries (minimum 1). <br /> <br />
        /// If maximum invoke attempts are negative or zero.
        /// </param>
        /// <param name="interval">
        /// The amount of time to wait between each invocation.
        /// </param>
        /// <param name="parameters">
        /// The parameters of the delegate to be invoked.
        /// </param>
        /// <returns>
        /// Whether the invocation was successful.
        /// </returns>
        public static bool Try(this Delegate del, int maxTries, TimeSpan interval, params object[] parameters) {
            var success = false;
            var currentTries = 0;
            var quit = false;

            while(!success && !quit) {
                try {
                    // DynamicInvoke wraps any exception from the delegate, and the bare catch
                    // swallows every exception, including argument mismatches, which are retried
                    // like any other failure.
                    del.DynamicInvoke(parameters);
                    success = true;
                } catch {
                    success = false;

                    // The counter only grows when maxTries is positive; the sleep is skipped after
                    // the final failed try, so no wait trails the last attempt.
                    quit = maxTries > 0 && ++currentTries >= maxTries;
                    if(!quit) {
                        Thread.Sleep(interval);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Tries to invoke this delegate once, ignoring any error.
        /// </summary>
        /// <param name="del">
        /// The delegate to invoke.
        /// </param>
        /// <param name="parameters">
        /// The parameters of the delegate to be invoked, if it delegate is not parameterless. <br /> If left blank, this parameter will be ignored (which means, an empty array is provided as argument)
        /// </param>
        /// <returns>
        /// Whether the invocation was successful.
        /// </returns>
        public static bool Try(this Delegate del, params object[] parameters) => Try(del, 1, TimeSpan.Zero, parameters);

        /// <summary>
        /// <para>Tries to invoke this <see cref="Delegate"/> as many times as required, in a defined time interval.</para>
        /// </summary>
        /// <remarks>
        /// <para>If the parameter <paramref name="maxTries"/> is less or equal to zero, the target <see cref="Delegate"/> will be invoked <em>until it runs perfectly</em>. By to all standards and applications, this is considered a bad choice, but the ability to create recursive invocations is necessary for finely-tuned static error-potential methods.</para>
        /// <para>The errors are ignored in all cases, and it is impossible to see what occurred actually. For these purposes, you should strongly consider using a real method definition scheme, and not parameterized/recursive/parallelized <see cref="Delegate"/> invocations.</para>
        /// </remarks>
        /// <typeparam name="T">
        /// The type returned by the target invoked delegate.
        /// </typeparam>
        /// <param name="del">
        /// The delegate to invoke.
        /// </param>
        /// <param name="maxTries">
        /// The total number of tries (minimum 1).
        /// </param>
        /// <param name="interval">
        /// The amount of time to wait between each invocation.
        /// </param>
        /// <param name="defaultValue">
        /// The default value to use if unable to invoke the delegate.
        /// </param>
        /// <param name="parameters">
        /// The invocation parameters.
        /// </param>
        /// <returns>
        /// The value of the invoked parameter. If the value returned is <see langword="null"/>, or the value could not be obtained, it will instead attempt to return the value <paramref name="defaultValue"/>, and return that instead; which defaults in this case to <see langword="null"/>.
        /// </returns>
        public static T InvokeOrDefault<T>(this Delegate del, int maxTries, TimeSpan interval, T defaultValue = default(T), params object[] parameters) {
            var ret = defaultValue;
            var success = false;
            var currentTries = 0;
            var quit = false;

            while(!success && !quit) {
                try {
                    var result = del.DynamicInvoke(parameters);
                    // A result that is not a T, including null, falls back to defaultValue but
                    // still counts as a success, so no retry follows.
                    ret = result is T ? (T) result : defaultValue;
                    success = true;
                } catch {
                    success = false;

                    // A maxTries of zero or less never sets quit, so the loop runs until an
                    // invocation succeeds. Example: maxTries 3 gives at most 3 calls and 2 sleeps.
                    quit = maxTries > 0 && ++currentTries >= maxTries;
                    if(!quit) {
                        Thread.Sleep(interval);
                    }
                }
            }

            return ret;
        }

        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public static T InvokeOrDefault<T>(this Delegate del, T defaultValue = default(T), params object[] parameters) => InvokeOrDefault(del, 1, TimeSpan.Zero, defaultValue, parameters);

        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public static T InvokeOrDefault<T>(this Delegate del, params object[] parameters) => InvokeOrDefault<T>(del, 1, TimeSpan.Zero, parameters: parameters);

        /// <summary>
        /// Takes an object and a series of actions, to perform all of them on the object.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the objects.
        /// </typeparam>
        /// <param name="obj">
        /// The target object.
        /// </param>
        /// <param name="actions">
        /// The actions.
        /// </param>
        /// <returns>
        /// The resultant object identical to <paramref name="obj"/>.
        /// </returns>
        public static T Chain<T>(this T obj, params Action<T>[] actions) {
            foreach(var action in actions) {
                action.Invoke(obj);
            }

            return obj;
        }
        #endregion
        #endregion
        #region Representation
        public static TEnum ParseEnum<TEnum>(this String str) => (TEnum) Enum.Parse(typeof(TEnum), str, true);
        public static TEnum ParseEnumOrDefault<TEnum>(this String str, TEnum defaultValue = default(TEnum)) {
            try {
                return str.ParseEnum<TEnum>();
            }
            catch {
                return defaultValue;
            }
        }

        public static String Prettify<TEnum>(this TEnum enumeration) => enumeration.ToString().TitleCaseToSpaced();

        public static String GetPath(this Environment.SpecialFolder specialFolder, Environment.SpecialFolderOption option = Environment.SpecialFolderOption.None) => Environment.GetFolderPath(specialFolder, option);
        #endregion
        #region Path and File IO
        /// <summary>
        /// Determines whether a file path appears to be valid.
        /// </summary>
        /// <param name="path">
        /// The file to check.
        /// </param>
        /// <param name="dirShouldExist">
        /// Whether the directory containing the file should exist.
        /// </param>
        /// <param name="fileShouldExist">
        /// Whether the file should exist.
        /// </param>
        /// <returns>
        /// Whether the file path is valid or not.
        /// </returns>
        public static bool IsValidFilePath(String path, bool dirShouldExist = false, bool fileShouldExist = false) {
            // A root such as "C:\" has no directory name, so the path is rejected here before the
            // file name check.
            var dir = Path.GetDirectoryName(path);
            if(String.IsNullOrEmpty(dir)) {
                return false;
            }

            if(dirShouldExist && !Directory.Exists(dir)) {
                return false;
            }

            var file = Path.GetFileName(path);
            if(String.IsNullOrEmpty(file)) {
                return false;
            }

            if(fileShouldExist && !File.Exists(path)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether a directory path appears to be valid.
        /// </summary>
        /// <param name="path">
        /// The path in question.
        /// </param>
        /// <param name="dirShouldExist">
        /// Whether the directory should exist.
        /// </param>
        /// <returns>
        /// Whether the directory path is valid or not.
        /// </returns>
        public static bool IsValidDirectoryPath(String path, bool dirShouldExist = false) {
            // A path needs a parent or a root, so "C:\" is valid; the existence check is on path
            // itself.
            var dir = Path.GetDirectoryName(path);
            if(String.IsNullOrEmpty(dir) && !Path.IsPathRooted(path)) {
                return false;
            }

            if(dirShouldExist && !Directory.Exists(path)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether a specified path points to a file or a directory.
        /// </summary>
        /// <param name="path">A path.</param>
        /// <param name="hasToExist">Specify <c>true</c> to disregard non-existing paths; otherwise, <c>false</c>.</param>
        public static PathTargetType GetPathTargetType(String path, bool hasToExist = false) {
            if(String.IsNullOrEmpty(path)) {
                return PathTargetType.Unknown;
            }

            if(hasToExist) {
                if(File.Exists(path)) {
                    return PathTargetType.File;
                }

                if(Directory.Exists(path)) {
                    return PathTargetType.Directory;
                }
            }
            else {
                // Without an existence check, anything not ending in a separator counts as a file,
                // so "C:\dir" is reported as a file.
                if(!String.IsNullOrEmpty(Path.GetFileName(path))) {
                    return PathTargetType.File;
                }

                if(!String.IsNullOrEmpty(Path.GetDirectoryName(path))) {
                    return PathTargetType.Directory;
                }
            }

            return PathTargetType.Unknown;
        }

        /// <summary>
        /// Gets a collection of possible absolute paths for a given relative path.
        /// </summary>
        /// <param name="relativePath">
        /// A relative file path.
        /// </param>
        /// <returns>
        /// A sequence of possible absolute file paths.
        /// </returns>
        public static IEnumerable<String> GetPossibleAbsolutePaths(String relativePath) => Environment.GetLogicalDrives().Select(drive => Path.Combine(drive, relativePath)).Where(path => Directory.Exists(path) || File.Exists(path));

        /// <summary>
        /// Makes a directory for a certain path if it does not exist (otherwise, no operation is performed).
        /// </summary>
        /// <param name="path">
        /// The path to check.
        /// </param>
        public static void MakeDirectoryAtPath(String path) {
            // Only the parent directory of path is created; a path with a trailing separator
            // creates the path itself.
            var dir = Path.GetDirectoryName(path);
            if(String.IsNullOrEmpty(dir)) {
                return;
            }

            if(!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Copies all files of a directory (including its sub-directories) into a given directory.
        /// </summary>
        /// <param name="source">
        /// The directory to copy.
        /// </param>
        /// <param name="target">
        /// The target directory.
        /// </param>
        /// <param name="overwrite">
        /// Whether to overwrite everything.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Either the <paramref name="source"/> or the <paramref name="target"/>  is <see langword="null"/>, or an empty string. <br />
        /// - or -
        /// <br />
        /// <paramref name="source"/> is a file path.
        /// </exception>
        /// <exception cref="DirectoryNotFoundException">
        /// The <paramref name="source"/> directory was not found.
        /// </exception>
        /// <exception cref="PathTooLongException">
        /// The specified path, file name, or both exceed the system-defined maximum length. For example, for Windows-based platforms, paths must not exceed 248 characters.
        /// </exception>
        /// <exception cref="IOException">
        /// The target directory itself is read-only.
        /// </exception>
        public static void CopyDirectory(String source, String target, bool overwrite = true) {
            foreach(var file in Directory.GetFiles(source, "*.*", SearchOption.AllDirectories)) {
                var relativePath = file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                // Each file keeps its path below source, so the sub-directories are rebuilt in
                // target (and target itself is made if it is missing).
                if(!String.IsNullOrEmpty(relativePath)) {
                    var destination = Path.Combine(target, relativePath);
                    MakeDirectoryAtPath(destination);
                    File.Copy(file, destination, overwrite);
                }
            }
        }

        /// <summary>
        /// Gets the hash value (SHA-1) of the target file.
        /// </summary>
        public static String GetFileHash(String filePath) {
            using(var file = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
                using(var buffer = new BufferedStream(file)) {
                    using(var sha1 = new SHA1Managed()) {
                        // Hex digits come out upper case with the dashes removed, 40 characters
                        // for SHA-1.
                        return BitConverter.ToString(sha1.ComputeHash(buffer)).Replace("-", String.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The comparison trims and ignores case, so a lower-case reference hash still matches.
        /// </summary>
        public static bool CompareFileHash(String filePath, String referenceHash) => GetFileHash(filePath).EqualsInvariant(referenceHash);

        /// <summary>
        /// Tries to open the target file for writing, retrying every half a second while another handle holds it.
        /// </summary>
        /// <param name="path">
        /// The file to open.
        /// </param>
        /// <param name="mode">
        /// The file mode.
        /// </param>
        /// <returns>
        /// The opened stream.
        /// </returns>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public static FileStream TryOpenForWrite(String path, FileMode mode = FileMode.OpenOrCreate) {
            var access = FileAccess.ReadWrite;
            // Append mode cannot be combined with read access, so access drops to write only.
            if(mode == FileMode.Append) {
                access = FileAccess.Write;
            }

            var open = new Func<FileStream>(() => new FileStream(path, mode, access, FileShare.None));
            try {
                return open();
            } catch(IOException e) when((e.HResult & 0xFFFF) == 32 || (e.HResult & 0xFFFF) == 33) {
                // Only a sharing or lock violation (Win32 errors 32 and 33) is waited out: a maxTries
                // of -1 retries every half second until the file opens, so this call can block while
                // another handle holds the file. Any other error, such as a missing directory, is thrown
                // at once.
                return open.InvokeOrDefault<FileStream>(-1, TimeSpan.FromSeconds(0.5), null);
            }
        }
        #endregion
        #region Scalar (and scalar-like)
        #region Conversion
        public static T ConvertTo<T>(this Object obj) => (T) Convert.ChangeType(obj, typeof(T));
        public static Object ConvertTo(this Object obj, Type newType) => Convert.ChangeType(obj, newType);
        public static int ToInt(this Object obj) => obj.ConvertTo<Int32>();
        #endregion
        #region Comparison
        /// <summary>
        /// Determines whether this object is equal to one of the given objects.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the compared objects.
        /// </typeparam>
        /// <param name="obj">
        /// The object to look for.
        /// </param>
        /// <param name="objs">
        /// The objects to compare against.
        /// </param>
        /// <returns>
        /// Whether <paramref name="objs"/> contains <paramref name="obj"/>.
        /// </returns>
        public static bool IsEither<T>(this T obj, params T[] objs) => objs.Contains(obj);
        #endregion
        #region Real Number Representation
        #region Comparison
        public static bool IsInRange(this int value, int min, int max) => value >= min && value <= max;

        public static bool IsInRange(this Double value, Double min, Double max) => value >= min && value <= max;

        public static int Clamp(this int value, int min, int max) {
            // No check that min is at most max; with min above max a low value returns min and a
            // high one returns max.
            if(value > max) {
                return max;
            } else if(value < min) {
                return min;
            } else {
                return value;
            }
        }

        public static double Clamp(this Double value, Double min, Double max) {
            if(value > max) {
                return max;
            } else if(value < min) {
                return min;
            } else {
                return value;
            }
        }

        public static int ClampMin(this int value, int limit) {
            if(value >= limit) {
                return value;
            }

            return limit;
        }

        public static int ClampMax(this int value, int limit) {
            if(value <= limit) {
                return value;
            }

            return limit;
        }

        public static Double ClampMin(this Double value, Double limit) {
            // The negated test keeps NaN: NaN compared to anything is false, so it is returned as
            // it came.
            if(!(value < limit)) {
                return value;
            }

            return limit;
        }

        public static Double ClampMax(this Double value, Double limit) {
            if(!(value > limit)) {
                return value;
            }

            return limit;
        }
        #endregion
        #endregion
        #endregion
        #region Parsing
        #region Scalar
        /// <summary>
        /// <para>This is a shorthand method for a method already available in the Framework.</para>
        /// <para>Parses an <see cref="int"/> number from a string (which may contain invalid characters) if not unsuccessful, or yields a default value (or <see langword="0"/>, if not provided) if that happens.</para>
        /// </summary>
        /// <param name="str">
        /// The input string that contains the value to be (potentially) converted.
        /// </param>
        /// <param name="defaultValue">
        /// The default value, which is returned if the string - enclosed value parsing fails.
        /// </param>
        /// <returns>
        /// The resultant value, which defaults to zero.
        /// </returns>
        public static int ParseIntOrDefault(this String str, int defaultValue = 0) {
            // Int32.TryParse uses the current culture and integer style, so "1.5" or hex fails and
            // yields defaultValue.
            if(!Int32.TryParse(str, out var ret)) {
                ret = defaultValue;
            }

            return ret;
        }
        public static uint ParseUintOrDefault(this string str, uint defaultValue = 0) {
            if(!UInt32.TryParse(str, out var ret)) {
                ret = defaultValue;
            }

            return ret;
        }
        /// <summary>
        /// Gets the long integer from a string (which may contain invalid characters) if not unsuccessful, or returns a default value, which defaults to <see langword="0"/> if not provided with something else.
        /// </summary>
        /// <param name="str">
        /// The input string that contains the value to be (potentially) converted.
        /// </param>
        /// <param name="defaultValue">
        /// <para>The default value, which is returned if the string-enclosed value parsing fails.</para>
        /// </param>
        /// <returns>
        /// <para>The resultant value, which defaults to zero.</para>
        /// </returns>
        public static long ParseLongOrDefault(this String str, long defaultValue = 0) {
            if(!Int64.TryParse(str, out var ret)) {
                ret = defaultValue;
            }

            return ret;
        }

        /// <summary>
        /// Gets the float value from a string (which may contain invalid characters) if not unsuccessful, or returns a default value, which defaults to <see langword="0"/> if not provided with something else.
        /// </summary>
        /// <param name="str">
        /// The input string that contains the value to be (potentially) converted.
        /// </param>
        /// <param name="defaultValue">
        /// <para>The default value, which is returned if the string-enclosed value parsing fails.</para>
        /// </param>
        /// <returns>
        /// <para>The resultant value, or default value.</para>
        /// </returns>
        public static float ParseFloatOrDefault(this String str, float defaultValue = 0) {
            // NumberStyles.Any with invariant culture takes "." as the decimal point and accepts
            // thousands separators and currency symbols.
            if(!Single.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out var ret)) {
                ret = defaultValue;
            }

            return ret;
        }

        /// <summary>
        /// Gets the double value from a string (which may contain invalid characters) if not unsuccessful, or returns a default value, which defaults to <see langword="0"/> if not provided with something else.
        /// </summary>
        /// <param name="str">
        /// The input string that contains the value to be (potentially) converted.
        /// </param>
        /// <param name="defaultValue">
        /// <para>The default value, which is returned if the string-enclosed value parsing fails.</para>
        /// </param>
        /// <returns>
        /// <para>The resultant value, which defaults to zero.</para>
        /// </returns>
        public static double ParseDoubleOrDefault(this String str, double defaultValue = 0) {
            if(!Double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out var ret)) {
                ret = defaultValue;
            }

            return ret;
        }

        public static decimal ParseDecimalOrDefault(this String str, decimal defaultValue = 0) {
            if(!Decimal.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out var ret)) {
                ret = defaultValue;
            }

            return ret;
        }
        #endregion
        #region Non-Scalar
        /// <summary>
        /// Gets the minimum value from the given values.
        /// </summary>
        /// <param name="vals">
        /// The values.
        /// </param>
        /// <returns>
        /// Minimum value.
        /// </returns>
        public static Double Min(params Double[] vals) {
            // An empty array throws at vals[0]; one value returns as is.
            if(vals.Length == 1) {
                return vals[0];
            }

            var min = vals[0];
            for(var i = 1; i < vals.Length; i++) {
                min = Math.Min(min, vals[i]);
            }

            return min;
        }

        public static Double Max(params Double[] vals) {
            if(vals.Length == 1) {
                return vals[0];
            }

            var max = vals[0];
            for(var i = 1; i < vals.Length; i++) {
                max = Math.Max(max, vals[i]);
            }

            return max;
        }

        /// <summary>
        /// Gets the minimum value from the given values.
        /// </summary>
        /// <param name="vals">
        /// The values.
        /// </param>
        /// <returns>
        /// Minimum value.
        /// </returns>
        public static int Min(params int[] vals) {
            if(vals.Length == 1) {
                return vals[0];
            }

            var min = vals[0];
            for(var i = 1; i < vals.Length; i++) {
                min = Math.Min(min, vals[i]);
            }

            return min;
        }

        /// <summary>
        /// Gets the maximum value from the given values.
        /// </summary>
        /// <param name="vals">
        /// The values.
        /// </param>
        /// <returns>
        /// Maximum value.
        /// </returns>
        public static int Max(params int[] vals) {
            if(vals.Length == 1) {
                return vals[0];
            }

            var max = vals[0];
            for(var i = 1; i < vals.Length; i++) {
                max = Math.Max(max, vals[i]);
            }

            return max;
        }
        #endregion
        #endregion
        #region Resource Interop
        public static Stream GetResourceStream(String resourceName, Assembly assembly) {
            var ret = assembly.GetManifestResourceStream(resourceName);
            // A missing resource yields null and the seek is skipped; the string and extract
            // overloads then fail on the null stream.
            ret?.Seek(0, SeekOrigin.Begin);

            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream GetResourceStream(String resourceName) {
            // GetCallingAssembly has to be read here; passing through another overload would
            // report this library as the caller.
            var asm = Assembly.GetCallingAssembly();

            return GetResourceStream(resourceName, asm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetResourceString(String resourceName) {
            var asm = Assembly.GetCallingAssembly();

            using(var stream = GetResourceStream(resourceName, asm)) {
                using(var reader = new StreamReader(stream)) {
                    return reader.ReadToEnd();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExtractResource(String resourceName, String destinationFilePath) {
            var asm = Assembly.GetCallingAssembly();

            using(var stream = GetResourceStream(resourceName, asm)) {
                // CreateNew throws when the destination exists, so an existing file is never
                // overwritten.
                using(var file = new FileStream(destinationFilePath, FileMode.CreateNew)) {
                    stream.CopyTo(file);
                }
            }
        }
        #endregion
        #region Other
        #region Assertion
        [AssertionMethod]
        public static void ThrowIf<TException>([AssertionCondition(AssertionConditionType.IS_FALSE)] bool condition) where TException : Exception {
            // A false condition returns; a true one throws a new TException made by its
            // parameterless constructor.
            if(!condition) {
                return;
            }

            throw Activator.CreateInstance<TException>();
        }
        #endregion
        #endregion
        #region String
        #region Char
        #region Towards Uniformity
        public static Char ToUpper(this Char c) => Char.ToUpper(c);
        public static Char ToLower(this Char c) => Char.ToLower(c);
        public static Char ToUpperInvariant(this Char c) => Char.ToUpperInvariant(c);
        public static Char ToLowerInvariant(this Char c) => Char.ToLowerInvariant(c);
        #endregion
        #region Comparison
        public static Char[] StringDifference(this String source, String other) {
            // The result holds the characters found in only one of the strings, with duplicates
            // removed by Union.
            var sourceRemoved = from c in source where !other.Contains(c) select c;
            var otherRemoved = from c in other where !source.Contains(c) select c;

            return sourceRemoved.Union(otherRemoved).ToArray();
        }
        #endregion

        public static String AsString(this Char c) => c.ToString(CultureInfo.InvariantCulture);
        #endregion
        #region String
        #region Alteration
        #region Skipping and truncating
        /// <summary>
        /// Formats a string using the standard .NET-style format provisions.
        /// </summary>
        /// <param name="str">
        /// Base format-ready string.
        /// </param>
        /// <param name="args">
        /// <para>Format arguments.</para>
        /// </param>
        /// <returns>
        /// <para>The format-applied string.</para>
        /// </returns>
        public static String Format(this String str, params Object[] args) => String.Format(str, args);

        /// <summary>
        /// <para>Truncates the end of the source string by a certain amount of characters (cutting them off the input string).</para>
        /// </summary>
        /// <param name="str">
        /// <para>The source string.</para>
        /// </param>
        /// <param name="charCount">
        /// <para>The number of characters to remove from the end of the string.</para>
        /// </param>
        /// <returns>
        /// <para>A partial string, without the last <paramref name="charCount"/> characters.</para>
        /// </returns>
        public static String Truncate(this String str, int charCount) => str.Substring(0, str.Length - charCount);

        /// <summary>
        /// Removes and ignores the first portion of a string, no more than <paramref name="charCount"/> characters.
        /// </summary>
        /// <param name="str">
        /// The source string.
        /// </param>
        /// <param name="charCount">
        /// The number of characters to skip (truncate and forget entirely) at the start of the <paramref name="str"/> string.
        /// </param>
        /// <returns>
        /// <para>A partial string, taken after the <paramref name="charCount"/>-th removed character (if the source is not null and not an empty string).</para>
        /// </returns>
        public static String Skip(this String str, int charCount) => str.Substring(charCount);

        /// <summary>
        /// Removes a collection of sub-strings from the actual <see cref="String"/> instance.
        /// </summary>
        /// <param name="str">
        /// The source string.
        /// </param>
        /// <param name="subStrings">
        /// The sub-strings to remove from the source string.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="String"/>, with all sub-strings removed.
        /// </returns>
        public static String Without(this String str, params String[] subStrings) {
            foreach(var subString in subStrings) {
                // Removals run in order, so removing one substring can join text into a later one.
                str = str.Replace(subString, String.Empty);
            }

            return str;
        }
        #endregion
        #region Adding content
        /// <summary>
        /// <para>Provides the specified string with an extra ending sub-string.</para>
        /// <para>In the case that the source string is a zero-length instance, the resultant string is equal to <paramref name="end"/>.</para>
        /// </summary>
        /// <param name="str">
        /// <para>The source string.</para>
        /// </param>
        /// <param name="end">
        /// <para>The substring to add at the end of the source string.</para>
        /// <para>A zero-length string is considered a valid value, and will result in a <see cref="M:Enumerable.SequenceEqual"/> match to the <paramref name="str"/> parameter.</para>
        /// </param>
        /// <returns>
        /// <para>The input string extended with an ending sub-string.</para>
        /// </returns>
        public static String EndWith(this String str, String end) => str.EndsWith(end) ? str : (str + end);

        /// <summary>
        /// <para>Provides the specified string with an extra starting sub-string.</para>
        /// <para>In the case that the source string is a zero-length instance, the resultant string is equal to <paramref name="start"/>.</para>
        /// </summary>
        /// <param name="str">
        /// <para>The source string.</para>
        /// </param>
        /// <param name="start">
        /// <para>The substring to add at the start of the source string.</para>
        /// <para>A zero-length string is considered a valid value, and will result in a <see cref="M:Enumerable.SequenceEqual"/> match to the <paramref name="str"/> parameter.</para>
        /// </param>
        /// <returns>
        /// <para>The input string extended with beginning sub-string.</para>
        /// </returns>
        public static String StartWith(this String str, String start) => str.StartsWith(start) ? str : (start + str);
        #endregion
        #region Unicode Relief
        /// <summary>
        /// Replaces all Unicode characters used in Germany with their transcribed counterparts (ä -> a, ö -> o, ü -> u, ß -> b, ẞ -> B).
        /// </summary>
        /// <param name="str">
        /// The source string.
        /// </param>
        /// <returns>
        /// The new string with replaced characters.
        /// </returns>
        public static String ReplaceUnicodeCharacters(this String str) => str.Replace('ä', 'a')
                .Replace('ö', 'o')
                .Replace('ü', 'u')
                .Replace('ß', 'b')
                .Replace('Ä', 'A')
                .Replace('Ö', 'O')
                .Replace('Ü', 'U')
                .Replace('ẞ', 'B');
        #endregion
        #region  Conversion (case and code point)
        /// <summary>
        /// Converts a title-cased string to a string with spaces at all places where an uppercase letter was in the original string.
        /// </summary>
        /// <param name="str">
        /// The source string.
        /// </param>
        /// <returns>
        /// The new converted string.
        /// </returns>
        public static String TitleCaseToSpaced(this String str) {
            // A space is inserted only between a lowercase and an uppercase letter, so "XMLFile"
            // stays whole while "FileName" becomes "File Name".
            var regex = new Regex("(?:([a-z])([A-Z]))");

            return regex.Replace(str, "$1 $2");
        }
        #endregion
        #region String manipulation
        public static String SubstringUntil(this String str, String sub, StringComparison comparsion = StringComparison.Ordinal) {
            var index = str.IndexOf(sub, comparsion);
            if(index < 0) {
                return str;
            }

            return str.Substring(0, index);
        }

        public static String SubstringAfter(this String str, String sub, StringComparison comparsion = StringComparison.Ordinal) {
            var index = str.IndexOf(sub, comparsion);
            if(index < 0) {
                return str;
            }

            // Returns str whole when sub is absent, the same as SubstringUntil, so callers cannot
            // tell a miss from a match at the end.
            return str.Substring(index + sub.Length, str.Length - index - sub.Length);
        }
        #endregion
        #endregion
        #region Hashing and Cryptography

        public static String ToBase64(this String str, Encoding encoding) => Convert.ToBase64String(encoding.GetBytes(str));

        public static String ToBase64(this String str) => str.ToBase64(Encoding.UTF8);

        public static String FromBase64(this String str, Encoding encoding) => encoding.GetString(Convert.FromBase64String(str));

        public static String FromBase64(this String str) => str.FromBase64(Encoding.UTF8);

        public static String ToSHA1Hash(this String str) {
            using(var sha1 = new SHA1Managed()) {
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", String.Empty);
            }
        }
        #endregion
        #region Representation

        /// <summary>
        /// Splits this string, including the sub-string used to split it.
        /// </summary>
        /// <param name="str">
        /// The string to split.
        /// </param>
        /// <param name="comparsion">
        /// The comparison mode.
        /// </param>
        /// <param name="separators">
        /// The sub-strings to separate this string content by.
        /// </param>
        /// <returns>
        /// The resultant array of sub-strings.
        /// </returns>
        public static String[] SplitInclusive(this String str, StringComparison comparsion = StringComparison.Ordinal, params String[] separators) {
            var elements = new List<String>();

            var index = 0;
            int nextIndex;
            do {
                // The helper returns the earliest separator match and copies the matched text out
                // of the source, so with a case-insensitive comparison the emitted separator keeps
                // the source's casing.
                nextIndex = str.IndexOfAny(separators, index, comparsion, out var match);
                // With no further match the tail from index to the end is the last piece.
                var content = nextIndex >= 0 ? str.Substring(index, nextIndex - index) : str.Substring(index);

                // Empty content between adjacent separators, or before a leading one, is dropped
                // rather than kept as an empty element.
                if(!String.IsNullOrEmpty(content)) {
                    elements.Add(content);
                }

                if(!String.IsNullOrEmpty(match)) {
                    elements.Add(match);
                }

                // Index only advances past a non-empty match; an empty separator string would
                // match at index with length zero and the loop would never end.
                if(nextIndex >= 0 && !String.IsNullOrEmpty(match)) {
                    index = nextIndex + match.Length;
                }
            } while(nextIndex >= 0);

            return elements.ToArray();
        }

        public static String[] SplitTrim(this String str, String separator, params char[] trimChars) => str.Split(new []{ separator }, StringSplitOptions.RemoveEmptyEntries).Select(sub => sub.Trim(trimChars)).ToArray();

        public static String[] SplitTrim(this String str, String separator) => str.SplitTrim(separator, ' ');

        /// <summary>
        /// Strips the common start from this enumerable collection of strings.
        /// </summary>
        /// <param name="enumerable">
        /// The collection of strings to strip the common string from.
        /// </param>
        /// <returns>
        /// An enumerable collection of stripped common entries from the originating collection.
        /// </returns>
        public static IEnumerable<String> StripCommonStart(this IEnumerable<String> enumerable) {
            // The sequence is materialized once so the repeated All passes do not re-enumerate the
            // source.
            var elements = enumerable as String[] ?? enumerable.ToArray();
            if(!elements.AnySafe()) {
                return elements;
            }

            var common = elements[0];
            // The candidate prefix shrinks one character from the end until every element starts
            // with it. Example: "abc1", "abd2" gives "ab", leaving "c1" and "d2".
            while(common.IsNotBlank() && !elements.All(s => s.StartsWith(common))) {
                // Truncate(1) drops the last character; at length zero the loop already stopped on
                // the blank test.
                common = common.Truncate(1);
            }

            // A blank common part, including one that is only whitespace, leaves the elements
            // untouched.
            if(!common.IsNotBlank()) {
                return elements;
            }

            // The projection is lazy, so the stripping runs when the result is enumerated.
            return elements.Select(s => s.Skip(common.Length));
        }

        /// <summary>
        /// Strips the common end from this enumerable collection of strings.
        /// </summary>
        /// <param name="enumerable">
        /// The collection of strings to strip the common string from.
        /// </param>
        /// <returns>
        /// An enumerable collection of stripped common entries from the originating collection.
        /// </returns>
        public static IEnumerable<String> StripCommonEnd(this IEnumerable<String> enumerable) {
            var elements = enumerable as String[] ?? enumerable.ToArray();
            if(!elements.AnySafe()) {
                return elements;
            }

            var common = elements[0];
            // The candidate suffix shrinks from its front, the mirror of the start case. Example:
            // "x.txt", "yy.txt" gives ".txt", leaving "x" and "yy".
            while(common.IsNotBlank() && !elements.All(s => s.EndsWith(common))) {
                common = common.Substring(1);
            }

            if(!common.IsNotBlank()) {
                return elements;
            }

            return elements.Select(s => s.Truncate(common.Length));
        }

        /// <summary>
        /// Strips the common end and start from this enumerable collection of strings.
        /// </summary>
        /// <param name="enumerable">
        /// The collection of strings to strip the common string from.
        /// </param>
        /// <returns>
        /// An enumerable collection of stripped common entries from the originating collection.
        /// </returns>
        public static IEnumerable<String> StripCommon(this IEnumerable<String> enumerable) => enumerable.StripCommonStart().StripCommonEnd();

        public static IEnumerable<String> TrimElements(this IEnumerable<String> enumerable) => enumerable.Select(str => str.Trim());
        #endregion
        #region Character Validation and Test
        /// <summary>
        /// Y counts as a vowel here.
        /// </summary>
        public static bool IsVowel(this Char c) => c.ToUpperInvariant().IsEither('A', 'E', 'I', 'O', 'U', 'Y');

        public static bool IsSpecialChar(this Char c) => c.IsEither('?', '*', '.', '#');
        #endregion
        #region Validation
        /// <summary>
        /// Determines whether target string is <em>blank</em>, that is, whether it is either <see langword="null"/>, empty, or consists of whitespaces.
        /// </summary>
        /// <param name="str">
        /// The source string.
        /// </param>
        /// <returns>
        /// Whether the target string is blank.
        /// </returns>
        [AssertionMethod]
        public static bool IsBlank([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] this String str) => String.IsNullOrWhiteSpace(str);

        /// <summary>
        /// Determines whether target string is <em>not blank</em>, that is, whether it is <em><strong>not</strong> either <see langword="null"/>, empty nor consists of whitespaces</em>.
        /// </summary>
        /// <param name="str">
        /// The source string.
        /// </param>
        /// <returns>
        /// Whether the target string is not blank.
        /// </returns>
        [AssertionMethod]
        public static bool IsNotBlank([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] this String str) => !str.IsBlank();

        /// <summary>
        /// Determines whether two given strings (one are both) are <see langword="null"/> or equivalent to the other ones, <em>trimmed</em> and <em>case-invariant</em>.
        /// </summary>
        /// <param name="a">
        /// String <em>a</em>.
        /// </param>
        /// <param name="b">
        /// String <em>b</em>.
        /// </param>
        /// <returns>
        /// Whether the two strings (one or both) are equal in a <em>trimmed</em>, <em>case-invariant</em> invocation.
        /// </returns>
        public static bool EqualsInvariant(this String a, String b) {
            if(a == null && b == null) {
                // Two nulls count as equal; otherwise values are compared trimmed and
                // case-insensitive under the invariant culture.
                return true; // Return true if both strings are null
            }

            if(a == null || b == null) {
                return false; // Return false if only one string is null
            }

            // Such comparison is invariant on case and unecessary whitespaces, allowing invocation equivalency
            a = a.Trim();
            b = b.Trim();
            return a.Equals(b, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Determines whether the target string contains a target sub-string as invariant to case and whitespaces.
        /// </summary>
        /// <param name="str">
        /// The string to check the existence of a sub-string in.
        /// </param>
        /// <param name="sub">
        /// The sub-string to check the existence of in the target string.
        /// </param>
        /// <returns>
        /// Whether the sub-string <paramref name="sub"/> exists in the target string <paramref name="str"/>, invariant to case and unnecessary whitespaces.
        /// </returns>
        public static bool ContainsInvariant(this String str, String sub) {
            // An empty sub returns false here, unlike String.Contains, which returns true for an
            // empty value.
            if(String.IsNullOrEmpty(str) || String.IsNullOrEmpty(sub)) {
                return false;
            }

            // Trimming sub lets " a " match "xay", but inner whitespace must still match exactly.
            str = str.Trim();
            sub = sub.Trim();

            return str.IndexOf(sub, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public static bool ContainsWord(this String str, String word, StringComparison comparison = StringComparison.Ordinal) {
            str = str.Trim();
            word = word.Trim();

            // After trimming, a string equal to the word is a match even with no boundary
            // characters present.
            if(str.Equals(word, comparison)) {
                return true;
            }

            var indices = str.IndicesOf(word, 0, comparison);

            // Only newline, carriage return and space count as word boundaries; tabs and
            // punctuation do not, so "word," does not match "word".
            var boundaries = new[] {
                '\n',
                '\r',
                ' '
            };

            foreach(var index in indices) {
                var boundedBefore = false;
                var boundedAfter = false;

                // A word at the very start or end counts as bounded on that side without a
                // neighbour check.
                if(index == 0) {
                    boundedBefore = true;
                }

                if(index + word.Length == str.Length) {
                    boundedAfter = true;
                }

                if(!boundedBefore) {
                    var previous = str[index - 1];
                    if(boundaries.Contains(previous)) {
                        boundedBefore = true;
                    }
                }

                if(!boundedAfter) {
                    var next = str[index + word.Length];
                    if(boundaries.Contains(next)) {
                        boundedAfter = true;
                    }
                }

                if(boundedBefore && boundedAfter) {
                    return true;
                }
            }

            return false;
        }
        #endregion
        #region String math
        public static int LevenshteinDistance(this String s1, String s2) {
            var l1 = s1.Length;
            var l2 = s2.Length;

            // An empty side means every character of the other must be inserted, so its length is
            // the distance.
            if(l1 == 0) {
                return l2;
            }

            if(l2 == 0) {
                return l1;
            }

            // Cost is 0 when the last characters match, else 1, the substitution price for the
            // diagonal step.
            var cost = s1.Last() == s2.Last() ? 0 : 1;

            // Plain recursion with no memo: each call spawns three more, so cost grows
            // exponentially with length. Example: for "ab" vs "ac" the last characters differ, cost
            // 1, and "a" vs "a" is 0, so the result is 1.
            return Min(s1.Truncate(1).LevenshteinDistance(s2) + 1, s1.LevenshteinDistance(s2.Truncate(1)) + 1, s1.Truncate(1).LevenshteinDistance(s2.Truncate(1)) + cost);
        }
        #endregion
        #region String Searching and Matching
        public static int GetNumberOfOccurences(this String str, String sub, int start = 0, StringComparison comparsion = StringComparison.Ordinal) {
            var num = 0;

            var ind = str.IndexOf(sub, start, comparsion);
            // An empty sub would never advance, so it counts no occurrences.
            while(ind >= 0 && sub.Length > 0) {
                num++;
                // The search resumes after the whole match, so overlapping hits are not counted.
                // Example: "aaa" with "aa" gives 1.
                ind = str.IndexOf(sub, ind + sub.Length, comparsion);
            }

            return num;
        }

        public static int IndexOfAny(this String str, IEnumerable<String> subStrings, int start, StringComparison comparison, out String match) {
            var min = -1;

            // With no match, match stays empty and the return is -1.
            match = String.Empty;
            foreach(var sub in subStrings) {
                var ind = str.IndexOf(sub, start, comparison);

                // Keeps the smallest index seen; on a tie the earlier separator in the sequence
                // wins because the comparison is strict.
                if(ind >= 0 && (min < 0 || ind < min)) {
                    match = str.Substring(ind, sub.Length);

                    // Nothing can come before position zero, so the search stops early. This tests
                    // for zero, not for start, so a match at start still scans the remaining
                    // separators.
                    if(ind == 0) {
                        return 0;
                    }

                    min = ind;
                }
            }

            return min;
        }

        public static int IndexOfAny(this String str, IEnumerable<String> subStrings, int start = 0, StringComparison comparison = StringComparison.Ordinal) {
            return str.IndexOfAny(subStrings, start, comparison, out _);
        }

        public static int[] IndicesOf(this String str, String sub, int start = 0, StringComparison comparison = StringComparison.Ordinal) {
            var ret = new List<int>();

            var ind = str.IndexOf(sub, start, comparison);
            // As in the count, an empty sub (such as a word that trims to empty) yields no indices.
            while(ind >= 0 && sub.Length > 0) {
                ret.Add(ind);

                // Same non-overlapping advance as the count: "aaaa" with "aa" yields 0 and 2.
                ind = str.IndexOf(sub, ind + sub.Length, comparison);
            }

            return ret.ToArray();
        }
        #endregion
        #region Uri
        public static Uri ToUri(this String uri) {
            // UriBuilder adds a default http scheme to strings that lack one.
            return new UriBuilder(uri).Uri;
        }

        public static Uri ToUri(this String uri, String baseUri) {
            // The relative part must be a relative URI; an absolute one throws here.
            return new Uri(baseUri.ToUri(), new Uri(uri, UriKind.Relative));
        }

        public static Uri ToUri(this String uri, Uri baseUri) {
            return new Uri(baseUri, new Uri(uri, UriKind.Relative));
        }
        #endregion
        #endregion
        #endregion
        #region Windows Forms Specific
        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        public static T InvokeFromThread<T>(this Form owner, Func<T> function) {
            if(owner.InvokeRequired) {
                // Invoke marshals to the form's UI thread and blocks until done; the cast unboxes
                // the returned object.
                return (T) owner.Invoke(function);
            } else {
                return function.Invoke();
            }
        }

        public static void InvokeFromThread(this Form owner, Action action) {
            if(owner.InvokeRequired) {
                owner.Invoke(action);
            } else {
                action.Invoke();
            }
        }

        public static DialogResult ShowErrorBox(String text, string caption = "Error") => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        #endregion
    } // END class
    // ReSharper restore InvokeAsExtensionMethod
} // END namespace
