import { RouteEnum } from './RouteEnum';
import { HomePage } from '../components/page/HomePage';

export const routes = [
  {
    label: 'RouteName.Home',
    icon: 'uil',
    routeUrl: RouteEnum.HOME,
    pageComponent: HomePage,
  },
];
