/*
 * The EnumDefine namespace. UIChangeMap imports it but takes nothing from it yet (the scene AI
 * type it uses is in GameTypes); it is declared here so that the import resolves.
 */
namespace EnumDefine
{
}
