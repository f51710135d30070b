/*
 * The Miscs namespace. UICarShowAchievement and UIFlashSale import it but take nothing from it
 * yet; it is declared here so that their imports resolve.
 */
namespace Miscs
{
}
