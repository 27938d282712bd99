using System;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Entry point that registers every direct binding the script interpreter uses. Each binding
    /// handles calls from interpreted code to the members of one CLR type. A call to a type or
    /// member with no binding here falls back to reflection, which is slower. On ahead-of-time
    /// platforms that fallback may also fail for generic instantiations that nothing else in the
    /// native build uses.
    /// </summary>
    class CLRBindings
    {
        /// <summary>
        /// Initialize the CLR binding, please invoke this AFTER CLR Redirection registration
        /// </summary>
        public static void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {




            // Every call below takes the same domain and only adds entries to it. Call Initialize
            // once per domain, after the redirections named in the summary above are registered.
            // Apart from that rule, the relative order of these calls has no dependency that this
            // method shows.
            UnityLoggerHandler_Binding.Register(app);


            AppExceptionHandler_Binding.Register(app);


            UnityEngine_Input_Binding.Register(app);


            System_GC_Binding.Register(app);


            Model_Log_Binding.Register(app);


            UnityEngine_Mathf_Binding.Register(app);


            // Primitive and core system types get their own bindings. Without them, interpreted
            // string, math and conversion calls would all go through reflection on hot paths.
            System_String_Binding.Register(app);


            UnityEngine_Touch_Binding.Register(app);


            // Bindings for Unity value types such as vectors let interpreted code call their
            // members without going through reflection.
            UnityEngine_Vector2_Binding.Register(app);


            UnityEngine_Debug_Binding.Register(app);


            UnityEngine_Application_Binding.Register(app);


            FairyGUI_Stage_Binding.Register(app);


            FairyGUI_DisplayObject_Binding.Register(app);


            FairyGUI_EventListener_Binding.Register(app);


            // Each closed delegate type needs its own binding. A System.Action binding does not
            // cover System.Action with type arguments, so every instantiation appears separately
            // below.
            System_Action_Binding.Register(app);


            UnityEngine_Vector3_Binding.Register(app);


            UnityEngine_Camera_Binding.Register(app);


            System_Action_2_Vector3_Vector3_Binding.Register(app);


            FairyGUI_UIPackage_Binding.Register(app);


            FairyGUI_GObject_Binding.Register(app);


            MonoScript_Framework_Preload_PackageLoader_Binding.Register(app);



            MonoScript_Framework_Preload_FairyLoader_Binding.Register(app);



            MonoScript_Framework_Preload_UILoader_Binding.Register(app);


            System_Type_Binding.Register(app);


            FairyGUI_GComponent_Binding.Register(app);


            FairyGUI_GRoot_Binding.Register(app);


            System_Object_Binding.Register(app);


            FairyGUI_Transition_Binding.Register(app);


            FairyGUI_GTween_Binding.Register(app);


            FairyGUI_GTweener_Binding.Register(app);


            System_Exception_Binding.Register(app);


            Model_ActionHelper_Binding.Register(app);


            Idletank_IMFPS_Binding.Register(app);


            UnityEngine_Object_Binding.Register(app);


            FairyGUI_UIObjectFactory_Binding.Register(app);


            UnityEngine_Screen_Binding.Register(app);


            UnityEngine_Rect_Binding.Register(app);


            FairyGUI_UIContentScaler_Binding.Register(app);


            FairyGUI_GGraph_Binding.Register(app);


            UnityEngine_Color_Binding.Register(app);


            // A constructed generic type is a distinct CLR type. List of UILoader and List of
            // UIAsset each need their own line, and adding a new element type in script needs a
            // new binding line as well.
            System_Collections_Generic_List_1_UILoader_Binding.Register(app);


            FairyGUI_UIConfig_Binding.Register(app);


            System_Collections_ArrayList_Binding.Register(app);


            // The closed generic Singleton type and the manager type it wraps are registered
            // separately. Members declared on the generic base are only reached directly through
            // the first of these two bindings.
            MonoScript_Framework_Common_Singleton_1_UIAssetMgr_Binding.Register(app);


            MonoScript_Framework_UIPackage_UIAssetMgr_Binding.Register(app);


            System_Collections_Generic_List_1_UIAsset_Binding.Register(app);


            MonoScript_Framework_Common_Singleton_1_UILoaderMgr_Binding.Register(app);


            MonoScript_Framework_Preload_UILoaderMgr_Binding.Register(app);


            UnityFS_ResourceManager_Binding.Register(app);


            UnityFS_UAsset_Binding.Register(app);


            System_Collections_Generic_List_1_DynamicFont_Binding.Register(app);


            // Nested types such as a collection's Enumerator are separate CLR types. Iterating a
            // bound List with foreach in script also needs this Enumerator binding, or the
            // iteration falls back to reflection.
            System_Collections_Generic_List_1_DynamicFont_Binding_Enumerator_Binding.Register(app);


            FairyGUI_FontManager_Binding.Register(app);



            MonoScript_Framework_UIPackage_UIAsset_Binding.Register(app);


            FairyGUI_DynamicFont_Binding.Register(app);


            System_Text_Encoding_Binding.Register(app);


            FairyGUI_Utils_XML_Binding.Register(app);


            // A type argument of ILTypeInstance stands for a collection whose elements are objects
            // of interpreted classes. One binding covers every interpreted element type, so a new
            // script class needs no new line here.
            System_Collections_Generic_Queue_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_List_1_ILTypeInstance_Binding.Register(app);


            System_Activator_Binding.Register(app);


            System_Collections_Generic_Stack_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_List_1_Single_Binding.Register(app);


            System_DateTime_Binding.Register(app);


            System_Text_StringBuilder_Binding.Register(app);


            System_IO_File_Binding.Register(app);


            // Names containing Adapt_IMessage_Binding_Adaptor use the adaptor through which
            // interpreted classes appear to native code as protobuf messages. Repeated fields,
            // parsers and dictionaries of script-defined messages all go through this one adaptor
            // type.
            Google_Protobuf_Collections_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            // Protobuf repeated fields of primitive element types are distinct instantiations, one
            // per element type, and each needs its own line.
            Google_Protobuf_Collections_RepeatedField_1_UInt32_Binding.Register(app);


            System_Array_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Object_Binding.Register(app);


            System_Reflection_MemberInfo_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Type_Binding.Register(app);


            System_ArgumentNullException_Binding.Register(app);


            System_IO_MemoryStream_Binding.Register(app);


            Google_Protobuf_MessageExtensions_Binding.Register(app);


            System_IDisposable_Binding.Register(app);


            Google_Protobuf_MessageParser_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Action_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Int32_Binding.Register(app);


            System_Math_Binding.Register(app);


            System_Collections_Generic_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            // A Dictionary's ValueCollection and its Enumerator are two more nested types.
            // Iterating .Values in script needs both, in addition to the dictionary's own binding.
            System_Collections_Generic_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding_ValueCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);


            // foreach over a Dictionary yields KeyValuePair values, so the pair type is bound next
            // to the dictionary and its enumerator.
            System_Collections_Generic_KeyValuePair_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_Int32_Binding.Register(app);


            UnityEngine_Random_Binding.Register(app);


            System_Char_Binding.Register(app);


            System_Single_Binding.Register(app);


            // These are the game's own math vector types, separate from the Unity vector types
            // above. Both families are bound because script code uses them side by side.
            MonoScript_selneRo_Battle_XMath_Vec3_Binding.Register(app);


            MonoScript_selneRo_Battle_XMath_Vec2_Binding.Register(app);


            System_NullReferenceException_Binding.Register(app);


            System_IO_TextWriter_Binding.Register(app);


            UnityEngine_Shader_Binding.Register(app);


            RensaVoSDK_Binding.Register(app);




            EvvorioSDKConfig_Binding.Register(app);




            SDKAppInfo_Binding.Register(app);


            UnityEngine_GameObject_Binding.Register(app);


            UnityEngine_Transform_Binding.Register(app);


            SceneDirector_Binding.Register(app);


            UnityEngine_Component_Binding.Register(app);


            System_UInt32_Binding.Register(app);


            System_Int32_Binding.Register(app);


            System_IO_StreamWriter_Binding.Register(app);


            // The Enumerator binding for the List of ILTypeInstance is registered well after the
            // list itself. Order does not matter here; it only has to exist before script code
            // runs.
            System_Collections_Generic_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_ArrayList_Binding.Register(app);


            UnityEngine_Physics_Binding.Register(app);


            UnityEngine_RaycastHit_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Vector2_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Int32_Binding.Register(app);


            FairyGUI_Controller_Binding.Register(app);


            FairyGUI_EventContext_Binding.Register(app);


            System_Nullable_1_UInt32_Binding.Register(app);


            System_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Int64_Binding.Register(app);


            System_Collections_Generic_List_1_Int64_Binding.Register(app);


            FairyGUI_GProgressBar_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Action_Binding.Register(app);


            Spine_TrackEntry_Binding.Register(app);


            Spine_Animation_Binding.Register(app);


            System_Collections_Generic_IEnumerator_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_IEnumerator_Binding.Register(app);


            System_Collections_Generic_List_1_Vector3_Binding.Register(app);


            System_Convert_Binding.Register(app);


            Google_Protobuf_Reflection_FileDescriptor_Binding.Register(app);


            Google_Protobuf_Reflection_GeneratedClrTypeInfo_Binding.Register(app);


            System_Collections_Generic_List_1_MessageDescriptor_Binding.Register(app);


            Google_Protobuf_CodedOutputStream_Binding.Register(app);


            Google_Protobuf_CodedInputStream_Binding.Register(app);


            Google_Protobuf_ProtoPreconditions_Binding.Register(app);


            Google_Protobuf_FieldCodec_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_String_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_Single_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_Double_Binding.Register(app);


            Google_Protobuf_ByteString_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_UInt64_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_Boolean_Binding.Register(app);


            System_Diagnostics_Stopwatch_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Type_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_ICollection_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_IList_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Queue_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Queue_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_Queue_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_ILTypeInstance_String_Binding.Register(app);


            Model_Define_Binding.Register(app);


            System_Collections_IDictionary_Binding.Register(app);


            Model_IStart_Binding.Register(app);


            Model_DllHelper_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Type_Queue_1_ILTypeInstance_Binding.Register(app);


            Model_IdGenerater_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_EventIdType_List_1_Object_Binding.Register(app);


            Model_AEventAttribute_Binding.Register(app);


            System_Collections_Generic_List_1_Object_Binding.Register(app);


            System_Collections_Generic_List_1_Object_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_FileEntry_Binding.Register(app);


            UnityFS_FileEntry_Binding.Register(app);


            System_IO_Path_Binding.Register(app);


            UnityFS_Utils_Helpers_Binding.Register(app);




            UnityFS_DownloadWorker_Binding_JobInfo_Binding.Register(app);


            UnityFS_Utils_Crc16_Binding.Register(app);


            UnityFS_Metadata_Binding.Register(app);


            LitJson_JsonMapper_Binding.Register(app);


            Model_ZipHelper_Binding.Register(app);


            UnityFS_FileListManifest_Binding.Register(app);


            System_Collections_Generic_List_1_FileEntry_Binding.Register(app);


            System_IO_Directory_Binding.Register(app);


            CoroutineExecutor_Binding.Register(app);


            System_NotSupportedException_Binding.Register(app);


            System_Uri_Binding.Register(app);


            BestHTTP_HTTPRequest_Binding.Register(app);


            BestHTTP_HTTPResponse_Binding.Register(app);


            UnityEngine_Networking_UnityWebRequest_Binding.Register(app);


            UnityEngine_Networking_DownloadHandler_Binding.Register(app);


            System_IO_FileInfo_Binding.Register(app);


            Model_Init_Binding.Register(app);


            MonoScript_Framework_Helper_FileLogger_Binding.Register(app);


            Assets_sources_Game_Loading_GameLoading_Binding.Register(app);


            MonoScript_CaptureService_Binding.Register(app);


            FairyGUI_NTexture_Binding.Register(app);


            FairyGUI_GLoader_Binding.Register(app);


            Sylania_App_Binding.Register(app);


            UnityEngine_MonoBehaviour_Binding.Register(app);


            System_Int64_Binding.Register(app);


            FairyGUI_GTextInput_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_List_1_UInt32_Binding.Register(app);


            System_Collections_Generic_IEnumerator_1_UInt32_Binding.Register(app);


            // From here on, each primitive element type gets a Stack, Queue and HashSet, each
            // followed by its Enumerator. Removing one line only slows that one combination in
            // script; the others are unaffected.
            System_Collections_Generic_Stack_1_Int32_Binding.Register(app);


            System_Collections_Generic_Stack_1_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_Int32_Binding.Register(app);


            System_Collections_Generic_Queue_1_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Int32_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_UInt32_Binding.Register(app);


            System_Collections_Generic_Stack_1_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_UInt32_Binding.Register(app);


            System_Collections_Generic_Queue_1_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_UInt32_Binding.Register(app);


            System_Collections_Generic_HashSet_1_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_String_Binding.Register(app);


            System_Collections_Generic_Stack_1_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_String_Binding.Register(app);


            System_Collections_Generic_Queue_1_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_String_Binding.Register(app);


            System_Collections_Generic_HashSet_1_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_Double_Binding.Register(app);


            System_Collections_Generic_Stack_1_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_Double_Binding.Register(app);


            System_Collections_Generic_Queue_1_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Double_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_Boolean_Binding.Register(app);


            System_Collections_Generic_Stack_1_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_Boolean_Binding.Register(app);


            System_Collections_Generic_Queue_1_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Boolean_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_Int64_Binding.Register(app);


            System_Collections_Generic_Stack_1_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_Int64_Binding.Register(app);


            System_Collections_Generic_Queue_1_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Int64_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_UInt64_Binding.Register(app);


            System_Collections_Generic_Stack_1_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_UInt64_Binding.Register(app);


            System_Collections_Generic_Queue_1_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_UInt64_Binding.Register(app);


            System_Collections_Generic_HashSet_1_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Stack_1_Single_Binding.Register(app);


            System_Collections_Generic_Stack_1_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Queue_1_Single_Binding.Register(app);


            System_Collections_Generic_Queue_1_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Single_Binding.Register(app);


            System_Collections_Generic_HashSet_1_Single_Binding_Enumerator_Binding.Register(app);


            // From here on, dictionaries over pairs of primitive and string types are each
            // registered as three lines: the Dictionary, its KeyValuePair and its Enumerator. Keep
            // the three lines together when adding or removing a pair of key and value types.
            System_Collections_Generic_KeyValuePair_2_Int32_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_String_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Double_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Double_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Double_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_Double_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Double_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Boolean_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Boolean_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Boolean_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Boolean_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Boolean_Binding_Enumerator_Binding.Register(app);


            // Dictionary of Int64 to Int64 itself was registered earlier. Only its KeyValuePair
            // and Enumerator are added here, so removing that earlier line would leave these two
            // without the dictionary binding.
            System_Collections_Generic_KeyValuePair_2_Int64_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Int64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_Int64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_Int64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_UInt64_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Single_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_Single_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_Single_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_UInt64_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Single_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Single_UInt64_Binding_Enumerator_Binding.Register(app);


            // A HashSet can be used as a dictionary key or value. These lines bind the dictionary
            // over the closed HashSet of UInt32 type, which is distinct from the plain HashSet
            // bindings above.
            System_Collections_Generic_Dictionary_2_Int32_HashSet_1_UInt32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_HashSet_1_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_HashSet_1_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_HashSet_1_UInt32_Int32_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_HashSet_1_UInt32_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_HashSet_1_UInt32_Int32_Binding_Enumerator_Binding.Register(app);


            ReferenceCollector_Binding.Register(app);



            System_Collections_Generic_ICollection_1_UnityFS_Manifest_Binding_BundleInfo_Binding.Register(app);


            UnityEngine_WaitForSeconds_Binding.Register(app);


            System_Collections_Generic_IList_1_UnityFS_Manifest_Binding_BundleInfo_Binding.Register(app);


            UnityFS_Manifest_Binding_BundleInfo_Binding.Register(app);




            UnityEngine_Time_Binding.Register(app);


            UnityEngine_Quaternion_Binding.Register(app);


            System_Collections_Generic_List_1_Transform_Binding.Register(app);


            System_Collections_Generic_List_1_TrailRenderer_Binding.Register(app);


            UnityEngine_TrailRenderer_Binding.Register(app);


            System_NotImplementedException_Binding.Register(app);


            Spine_Event_Binding.Register(app);


            Spine_EventData_Binding.Register(app);


            Spine_Unity_SkeletonAnimation_Binding.Register(app);


            Spine_Bone_Binding.Register(app);


            Spine_Unity_SkeletonRenderer_Binding.Register(app);


            Spine_Skeleton_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_ILTypeInstance_Binding.Register(app);


            System_Random_Binding.Register(app);


            System_Byte_Binding.Register(app);


            System_Security_Cryptography_RNGCryptoServiceProvider_Binding.Register(app);


            System_Security_Cryptography_RandomNumberGenerator_Binding.Register(app);


            System_BitConverter_Binding.Register(app);


            UnityEngine_ColorUtility_Binding.Register(app);


            FairyGUI_InputEvent_Binding.Register(app);


            Sylania_StringUtils_Binding.Register(app);


            System_IO_Stream_Binding.Register(app);


            System_Collections_Generic_List_1_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Type_Binding.Register(app);


            // KeyCollection is needed only when script code iterates or queries .Keys directly.
            // Each KeyCollection also needs its own Enumerator binding.
            System_Collections_Generic_Dictionary_2_Int32_Type_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Type_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            FairyGUI_GoWrapper_Binding.Register(app);


            UnityEngine_LayerMask_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GGraph_ILTypeInstance_Binding.Register(app);


            FairyGUI_GMovieClip_Binding.Register(app);


            System_Nullable_1_Int32_Binding.Register(app);


            FairyGUI_GTextField_Binding.Register(app);


            UnityEngine_Color32_Binding.Register(app);


            System_UInt64_Binding.Register(app);


            System_Collections_Generic_List_1_Int32_Binding.Register(app);


            System_Collections_Generic_IList_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_ICollection_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_Object_Binding.Register(app);


            SortHelper_Binding.Register(app);


            System_Collections_Generic_List_1_GTweener_Binding.Register(app);


            MonoScript_selneRo_Trie_TrieInst_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Type_Int32_Binding.Register(app);


            System_Action_1_UInt32_Binding.Register(app);


            FairyGUI_GList_Binding.Register(app);


            System_Collections_Generic_List_1_GComponent_Binding.Register(app);


            System_Action_2_Object_GComponent_Binding.Register(app);


            System_Action_1_Object_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_UInt32_Binding.Register(app);


            // Nested generics bind only the outermost constructed type. The inner dictionaries and
            // lists reached through it use their own bindings wherever those exist.
            System_Collections_Generic_Dictionary_2_UInt32_Dictionary_2_UInt32_List_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_Int32_Binding.Register(app);


            System_Guid_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_List_1_ILTypeInstance_Binding.Register(app);


            // The _Array suffix marks an element type that is itself an array. List of string
            // arrays and List of string are different instantiations, so each needs its own line.
            System_Collections_Generic_List_1_String_Array_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_List_1_Type_Binding.Register(app);


            System_Collections_Generic_List_1_ILTypeInstance_Array_Binding.Register(app);


            UnityEngine_Vector3Int_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Vector2_Binding.Register(app);


            System_Collections_Generic_Queue_1_Transform_Binding.Register(app);


            UnityEngine_MaterialPropertyBlock_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_ILTypeInstance_UInt32_Binding.Register(app);


            System_Collections_Generic_List_1_Object_Array_Binding.Register(app);


            FairyGUI_TweenValue_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_List_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_List_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_IEnumerator_1_UInt64_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_GObject_Binding.Register(app);


            System_Action_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            UnityEngine_PlayerPrefs_Binding.Register(app);


            System_Collections_Generic_List_1_List_1_ILTypeInstance_Binding.Register(app);


            UnityEngine_Texture_Binding.Register(app);


            FairyGUI_GButton_Binding.Register(app);


            Assets_sources_Game_Dialogs_LoadingAffirmDlg_Binding.Register(app);




            Assets_sources_Game_Dialogs_LoadingDialog_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_List_1_Adapt_IMessage_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_List_1_Adapt_IMessage_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_GImage_Binding.Register(app);


            FairyGUI_ColorFilter_Binding.Register(app);


            System_Collections_Generic_List_1_UInt64_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt64_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt64_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_List_1_GObject_Binding.Register(app);


            FairyGUI_GRichTextField_Binding.Register(app);


            FairyGUI_RichTextField_Binding.Register(app);


            FairyGUI_Utils_HtmlParseOptions_Binding.Register(app);


            FairyGUI_LongPressGesture_Binding.Register(app);


            FairyGUI_GImage_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_Int32_Binding.Register(app);


            System_Linq_Enumerable_Binding.Register(app);


            System_Collections_Generic_List_1_KeyValuePair_2_UInt32_Int32_Binding.Register(app);


            System_Collections_Generic_List_1_KeyValuePair_2_UInt32_Int32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_List_1_Action_Binding.Register(app);


            // Cryptographic engine types are exposed to script through these bindings. Calls from
            // interpreted code reach the native implementation directly rather than going through
            // reflection.
            Org_BouncyCastle_Crypto_Engines_BlowfishEngine_Binding.Register(app);


            Org_BouncyCastle_Crypto_Parameters_KeyParameter_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Controller_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Controller_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Controller_Binding.Register(app);


            System_Action_1_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Dictionary_2_Int32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_Adapt_IMessage_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_List_1_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Action_1_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            System_Action_1_Action_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);


            System_Action_3_GComponent_Int32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_List_1_Vector2_Binding.Register(app);


            System_Action_2_Adapt_IMessage_Binding_Adaptor_UInt32_Binding.Register(app);


            Spine_SkeletonData_Binding.Register(app);


            Spine_ExposedList_1_Animation_Binding.Register(app);


            Spine_ExposedList_1_Animation_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_String_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_String_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            LitJson_JsonData_Binding.Register(app);


            FairyGUI_ScrollPane_Binding.Register(app);


            System_Func_2_Object_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Adapt_IMessage_Binding_Adaptor_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Adapt_IMessage_Binding_Adaptor_UInt32_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Adapt_IMessage_Binding_Adaptor_UInt32_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            System_Action_2_ILTypeInstance_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_GComponent_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_GComponent_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int32_GComponent_Binding.Register(app);


            System_Func_2_ILTypeInstance_Boolean_Binding.Register(app);


            System_Action_2_Boolean_UInt32_Binding.Register(app);


            System_Action_2_EventContext_ILTypeInstance_Binding.Register(app);


            UnityEngine_Plane_Binding.Register(app);


            UnityEngine_Ray_Binding.Register(app);


            FairyGUI_UIPanel_Binding.Register(app);


            UnityEngine_TouchScreenKeyboard_Binding.Register(app);


            FairyGUI_TransitionHook_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Emoji_Binding.Register(app);


            FairyGUI_Emoji_Binding.Register(app);


            FairyGUI_PackageItem_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GObject_LongPressGesture_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GObject_LongPressGesture_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_GObject_LongPressGesture_Binding.Register(app);


            FairyGUI_InputTextField_Binding.Register(app);


            FairyGUI_IKeyboard_Binding.Register(app);


            MonoScript_Framework_Common_PlatformUtility_Binding.Register(app);



            System_Collections_Generic_Dictionary_2_String_GObject_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_List_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_String_List_1_ILTypeInstance_Binding.Register(app);


            System_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int32_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            Spine_AnimationState_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Object_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_Object_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            UnityEngine_GUIUtility_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GObject_String_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GObject_String_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_GObject_String_Binding.Register(app);


            FairyGUI_RotationGesture_Binding.Register(app);


            System_Collections_Generic_List_1_LongPressGesture_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_LongPressGesture_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_List_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_ILTypeInstance_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_ILTypeInstance_List_1_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Queue_1_GComponent_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_GComponent_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_GComponent_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_GComponent_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_UInt32_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_List_1_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_GComponent_Binding.Register(app);


            System_Action_1_List_1_ILTypeInstance_Binding.Register(app);


            MonoScript_sources_common_Other_CopyClipboard_Binding.Register(app);


            FairyGUI_GSlider_Binding.Register(app);


            System_Collections_Generic_List_1_KeyValuePair_2_UInt32_Boolean_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GTextField_UInt32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GTextField_UInt32_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GTextField_UInt32_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_List_1_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);


            System_Version_Binding.Register(app);


            System_IComparable_Binding.Register(app);


            UnityEngine_Collider_Binding.Register(app);


            System_Collections_Generic_List_1_UnityFS_DownloadWorker_Binding_JobInfo_Binding.Register(app);


            System_Collections_Generic_List_1_Adapt_IMessage_Binding_Adaptor_Array_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Dictionary_2_Int64_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_Int64_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Int64_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GComponent_Int32_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GComponent_ILTypeInstance_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GComponent_Int32_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GComponent_Int32_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GComponent_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_GComponent_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);


            UnityFS_Utils_PrefabPool_Binding.Register(app);


            MonoScript_Framework_Helper_HttpLogHelper_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Action_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Collections_Generic_List_1_KeyValuePair_2_UInt32_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            UnityFS_Utils_AssetHandle_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_ILTypeInstance_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_ILTypeInstance_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_List_1_KeyValuePair_2_UInt32_ILTypeInstance_Binding.Register(app);


            UnityEngine_BoxCollider_Binding.Register(app);


            Google_Protobuf_Collections_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_Array_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_List_1_Adapt_IMessage_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_KeyValuePair_2_UInt32_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Action_2_ILTypeInstance_Int32_Binding.Register(app);


            HttpRequestHelper_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Boolean_Binding_KeyCollection_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_UInt32_Boolean_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);


            System_Collections_Generic_List_1_UInt32_Binding_Enumerator_Binding.Register(app);


            Model_TimeHelper_Binding.Register(app);


            System_Enum_Binding.Register(app);


            UnityFS_UAssets_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_Transform_UInt32_Binding.Register(app);


            UnityEngine_Renderer_Binding.Register(app);


            System_Collections_Generic_List_1_Int32_Array_Binding.Register(app);


            System_Action_2_Int32_Action_2_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_UInt32_Binding.Register(app);


            System_TimeZone_Binding.Register(app);


            System_TimeSpan_Binding.Register(app);


            System_Nullable_1_Rect_Binding.Register(app);


            System_Action_2_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_UInt32_Binding.Register(app);


            FairyGUI_GComboBox_Binding.Register(app);


            System_Action_1_RepeatedField_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);


            System_Action_1_Dictionary_2_String_Object_Binding.Register(app);


            System_Collections_Generic_Dictionary_2_String_List_1_GObject_Binding.Register(app);


            System_Action_2_ILTypeInstance_Object_Binding.Register(app);


            System_Action_2_Object_Object_Binding.Register(app);


            // From here the lines are no longer separated by blank lines. The registration itself
            // works the same way for every call.
            AkSoundEngine_Binding.Register(app);

            AkBankManager_Binding.Register(app);

            UnityEngine_Resources_Binding.Register(app);

            AkInitializer_Binding.Register(app);

            AkBasePathGetter_Binding.Register(app);

            System_Xml_XmlDocument_Binding.Register(app);

            System_Xml_XmlNodeList_Binding.Register(app);

            System_Xml_XmlNode_Binding.Register(app);

            System_Xml_XmlNamedNodeMap_Binding.Register(app);

            System_Xml_XmlAttributeCollection_Binding.Register(app);

            AkGameObj_Binding.Register(app);

            MonoScript_Env_GameConfig_Binding.Register(app);

            MonoScript_Common_DynamicData_Binding.Register(app);

            MonoScript_Common_DynamicParam_1_Int32_Binding.Register(app);

            MonoScript_Common_DynamicParam_1_String_Binding.Register(app);

            MonoScript_Game_Dialogs_ForceUpdateDlg_Binding.Register(app);

            System_Collections_Generic_List_1_UnityFS_Manifest_Binding_BundleInfo_Binding.Register(app);

            System_Collections_Generic_List_1_ITask_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_List_1_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_List_1_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);

            Model_Utilities_Binding.Register(app);

            MonoScript_Entities_GameEntityBridge_Binding.Register(app);

            UnityEngine_LineRenderer_Binding.Register(app);

            Spine_AnimationStateData_Binding.Register(app);

            MonoScript_PluginUtility_Binding.Register(app);

            MonoScript_Common_DynamicParam_1_Single_Binding.Register(app);

            BuglyAgent_Binding.Register(app);

            System_Action_2_Int32_List_1_ILTypeInstance_Binding.Register(app);

            HttpRequestHelper_Binding_OrdinalComparer_Binding.Register(app);

            // This binding is registered separately from System_Action_1_Object_Binding above.
            // Both register with the same domain.
            System_Action_1_Object_Binding_t.Register(app);

            LeanTween_Binding.Register(app);

            LTDescr_Binding.Register(app);

            UnityEngine_Vector4_Binding.Register(app);

            System_Collections_Generic_List_1_Vector3Int_Binding.Register(app);

            System_Func_3_Vector3Int_Vector3Int_Int32_Binding.Register(app);

            System_Func_2_Vector3Int_List_1_Vector3Int_Binding.Register(app);

            System_Collections_Generic_List_1_Vector3Int_Binding_Enumerator_Binding.Register(app);

            System_Func_2_Adapt_IMessage_Binding_Adaptor_Boolean_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_ILTypeInstance_ILTypeInstance_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_GameObject_ILTypeInstance_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);

            System_Reflection_PropertyInfo_Binding.Register(app);

            System_Reflection_FieldInfo_Binding.Register(app);

            Model_UnityObjectHelper_Binding.Register(app);

            System_Action_2_Int32_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);

            selneRo_SAnimSheet_Binding.Register(app);

            System_Collections_Generic_List_1_SAnimClip_Binding.Register(app);

            selneRo_SAnimClip_Binding.Register(app);

            System_Collections_Generic_List_1_SAnimBinding_Binding.Register(app);

            selneRo_SAnimBinding_Binding.Register(app);

            System_Collections_Generic_List_1_SAnimKeyFrame_Binding.Register(app);

            selneRo_SAnimKeyFrame_Binding.Register(app);

            System_Action_1_Single_Binding.Register(app);

            UnityEngine_Matrix4x4_Binding.Register(app);

            UnityEngine_Behaviour_Binding.Register(app);

            UnityEngine_AI_NavMeshAgent_Binding.Register(app);

            Spine_ExposedList_1_TrackEntry_Binding.Register(app);

            Spine_ExposedList_1_Skin_Binding.Register(app);

            Spine_Skin_Binding.Register(app);

            UnityEngine_Rigidbody_Binding.Register(app);

            UnityEngine_CapsuleCollider_Binding.Register(app);

            UnityEngine_Animator_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt32_Action_1_ILTypeInstance_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt64_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt64_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_Int32_Dictionary_2_UInt64_ILTypeInstance_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt32_UInt32_Binding_KeyCollection_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt32_UInt32_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);

            System_Action_2_Object_Int32_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt64_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);

            UnityFS_Utils_PrefabPools_Binding.Register(app);

            System_Security_Cryptography_MD5CryptoServiceProvider_Binding.Register(app);

            System_Security_Cryptography_HashAlgorithm_Binding.Register(app);

            MonoScript_selneRo_Common_AutoRefcountPoolInner_Binding.Register(app);

            MonoScript_selneRo_Common_RefCountedInner_Binding.Register(app);

            System_InvalidOperationException_Binding.Register(app);

            System_Threading_Thread_Binding.Register(app);

            System_Collections_Generic_List_1_IEnumerator_Binding.Register(app);

            MonoScript_selneRo_Battle_XMath_Number_Binding.Register(app);

            System_Nullable_1_Double_Binding.Register(app);

            System_Action_2_String_Boolean_Binding.Register(app);

            System_Net_WebRequest_Binding.Register(app);

            System_Net_HttpWebRequest_Binding.Register(app);

            System_Net_WebResponse_Binding.Register(app);

            System_IO_StreamReader_Binding.Register(app);

            System_IO_TextReader_Binding.Register(app);

            System_Action_2_String_Byte_Array_Binding.Register(app);

            System_Collections_Generic_List_1_IMultipartFormSection_Binding.Register(app);

            UnityEngine_Networking_MultipartFormFileSection_Binding.Register(app);

            System_Buffer_Binding.Register(app);

            System_Console_Binding.Register(app);

            System_Collections_Generic_List_1_Boolean_Binding.Register(app);

            System_ArgumentOutOfRangeException_Binding.Register(app);

            System_Environment_Binding.Register(app);

            System_IO_StringWriter_Binding.Register(app);

            System_Func_2_Single_Boolean_Binding.Register(app);

            // A dictionary keyed by the message adaptor type uses the adaptor instance as the key.
            // Key equality then depends on how the adaptor handles equality and hashing for the
            // wrapped script object.
            System_Collections_Generic_Dictionary_2_Adapt_IMessage_Binding_Adaptor_ILTypeInstance_Binding.Register(app);



            UnityEngine_Networking_DownloadHandlerBuffer_Binding.Register(app);



            UnityEngine_AsyncOperation_Binding.Register(app);



            UnityEngine_Networking_UploadHandlerRaw_Binding.Register(app);



            UnityEngine_Networking_UploadHandler_Binding.Register(app);



            System_Collections_Generic_List_1_FileInfo_Binding.Register(app);



            System_IO_FileSystemInfo_Binding.Register(app);

            System_Collections_Generic_IList_1_Int32_Binding.Register(app);

            System_Collections_Generic_ICollection_1_Int32_Binding.Register(app);

            System_Collections_Generic_IList_1_UInt32_Binding.Register(app);

            System_Collections_Generic_ICollection_1_UInt32_Binding.Register(app);

            System_Collections_Generic_ICollection_1_String_Binding.Register(app);

            System_Collections_Generic_IList_1_String_Binding.Register(app);

            System_Reflection_MethodInfo_Binding.Register(app);

            System_Collections_Generic_LinkedList_1_ILTypeInstance_Binding.Register(app);

            System_Collections_Generic_LinkedListNode_1_ILTypeInstance_Binding.Register(app);

            System_Func_2_ILTypeInstance_Int32_Binding.Register(app);

            Sylania_IO_ByteBufferPooledAllocator_Binding.Register(app);

            Sylania_IO_ByteBuffer_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_Type_ConstructorInfo_Binding.Register(app);

            System_Threading_Monitor_Binding.Register(app);

            System_Reflection_ConstructorInfo_Binding.Register(app);

            Sylania_IO_ByteBufferAllocator_Binding.Register(app);

            MonoScript_selneRo_Battle_BytesHelpers_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_List_1_Adapt_IMessage_Binding_Adaptor_Binding.Register(app);

            System_Nullable_1_UInt64_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt32_List_1_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt32_List_1_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);

            System_Collections_Generic_List_1_Double_Binding.Register(app);

            System_Func_2_Vec3_Vec3_Binding.Register(app);

            System_Func_1_Vec3_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_ILTypeInstance_ILTypeInstance_Array_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_Vec2_Int32_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_Vec2_Int32_Binding_Enumerator_Binding.Register(app);

            System_Collections_Generic_KeyValuePair_2_Vec2_Int32_Binding.Register(app);

            // Interface types such as this one are bound so that script code can call interface
            // members on native objects without reflection.
            UnityFS_ITask_Binding.Register(app);

            System_Action_1_Dictionary_2_String_String_Binding.Register(app);

            UnityEngine_ShaderVariantCollection_Binding.Register(app);

            UnityFS_Utils_CountdownObject_Binding.Register(app);

            System_Collections_Generic_List_1_PackageLoader_Binding.Register(app);

            System_Collections_Generic_List_1_PackageItem_Binding.Register(app);

            System_Collections_Generic_ICollection_1_UnityFS_DownloadWorker_Binding_JobInfo_Binding.Register(app);

            FairyGUI_TranslationHelper_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_Dictionary_2_String_String_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_String_Dictionary_2_String_String_Binding_Enumerator_Binding.Register(app);

            System_Collections_Generic_KeyValuePair_2_String_Dictionary_2_String_String_Binding.Register(app);

            System_Collections_ICollection_Binding.Register(app);

            System_Collections_IList_Binding.Register(app);

            Google_Protobuf_IMessage_Binding.Register(app);

            Google_Protobuf_Reflection_MessageDescriptor_Binding.Register(app);

            Google_Protobuf_Reflection_FieldDescriptor_Binding.Register(app);

            Google_Protobuf_Reflection_IFieldAccessor_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_ILTypeInstance_ILTypeInstance_Binding_Enumerator_Binding.Register(app);

            System_Collections_Generic_KeyValuePair_2_ILTypeInstance_ILTypeInstance_Binding.Register(app);

            MonoScript_ChatNetwork_ChatSessionManager_Binding.Register(app);

            Sylania_Net_MessageManager_Binding.Register(app);

            MonoScript_ChatNetwork_PackProtocol_Binding.Register(app);

            System_Action_2_Int32_IMessage_Binding.Register(app);

            Sylania_Net_TcpSessionManager_Binding.Register(app);

            Org_BouncyCastle_Crypto_Engines_TeaEngine_Binding.Register(app);

            System_Action_3_Int32_UInt32_Byte_Array_Binding.Register(app);

            Google_Protobuf_MessageParser_Binding.Register(app);

            System_Action_1_Vector2_Binding.Register(app);

            System_Action_2_Vector2_Single_Binding.Register(app);

            System_Action_3_Vector2_Single_Single_Binding.Register(app);

            System_Action_2_Vector2_Vector2_Binding.Register(app);

            UnityFS_DownloadWorker_Binding.Register(app);

            System_Func_2_String_Byte_Array_Binding.Register(app);

            System_Action_1_Byte_Array_Binding.Register(app);

            UnityEngine_AI_NavMesh_Binding.Register(app);


            // Func delegates whose argument and return types are both ILTypeInstance let native
            // code call interpreted lambdas. Each distinct Func or Action signature used across
            // the boundary needs its own line.
            System_Func_2_ILTypeInstance_ILTypeInstance_Binding.Register(app);

            System_Collections_Generic_Dictionary_2_UInt32_SAnimSheet_Binding.Register(app);

            System_Action_2_Int32_ILTypeInstance_Binding.Register(app);

            // This is the final registration. After Initialize returns, every type listed here
            // resolves through its binding for the rest of the domain's life.
            System_Action_3_ILTypeInstance_Object_Object_Binding.Register(app);
        }

        /// <summary>
        /// Release the CLR binding, please invoke this BEFORE ILRuntime Appdomain destroy
        /// </summary>
        public static void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
        }
    }
}
